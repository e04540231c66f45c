namespace Melrevio.CZGForms.Properties {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан по слегка измененной схеме автоматическим средством, таким как ResGen
    // или Visual Studio.
    // Для добавления или удаления члена измените файл .ResX и снова запустите ResGen
    // с параметром /str или заново постройте свой проект VS.
    internal partial class Resources {

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_имени_цепи.
        /// </summary>
        internal static string CzgChainsCommands2_ChangeChainName_CreateCommand_Изменение_имени_цепи {
            get {
                return ResourceManager.GetString("CzgChainsCommands2_ChangeChainName_CreateCommand_Изменение_имени_цепи", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_номинала_цепи.
        /// </summary>
        internal static string CzgChainsCommands2_ChangeChainNominal_CreateCommand_Изменение_номинала_цепи {
            get {
                return ResourceManager.GetString("CzgChainsCommands2_ChangeChainNominal_CreateCommand_Изменение_номинала_цепи", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_имени_фазы_цепи.
        /// </summary>
        internal static string CzgChainsCommands2_ChangeChainPhaseName_CreateCommand_Изменение_имени_фазы_цепи {
            get {
                return ResourceManager.GetString("CzgChainsCommands2_ChangeChainPhaseName_CreateCommand_Изменение_имени_фазы_цепи", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_коэфф__трансформации_цепи.
        /// </summary>
        internal static string CzgChainsCommands2_ChangeChainTransformation_CreateCommand_Изменение_коэфф__трансформации_цепи {
            get {
                return ResourceManager.GetString("CzgChainsCommands2_ChangeChainTransformation_CreateCommand_Изменение_коэфф__трансформации_цепи", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени ChangeChainVisible.
        /// </summary>
        internal static string CzgChainsCommands2_ChangeChainVisible {
            get {
                return ResourceManager.GetString("CzgChainsCommands2_ChangeChainVisible", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени ChangeControlSignalName.
        /// </summary>
        internal static string CzgChainsCommands2_ChangeControlSignalName {
            get {
                return ResourceManager.GetString("CzgChainsCommands2_ChangeControlSignalName", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_ASDU_датчика.
        /// </summary>
        internal static string CzgChainsCommands2_ChangeRealChainPhaseSensorOutput_CreateCommand_Изменение_ASDU_датчика {
            get {
                return ResourceManager.GetString("CzgChainsCommands2_ChangeRealChainPhaseSensorOutput_CreateCommand_Изменение_ASDU_датчика", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_выхода_датчика.
        /// </summary>
        internal static string CzgChainsCommands2_ChangeRealChainPhaseSensorOutput_CreateCommand_Изменение_выхода_датчика {
            get {
                return ResourceManager.GetString("CzgChainsCommands2_ChangeRealChainPhaseSensorOutput_CreateCommand_Изменение_выхода_датчика", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_датчика.
        /// </summary>
        internal static string CzgChainsCommands2_ChangeRealChainPhaseSensorOutput_CreateCommand_Изменение_датчика {
            get {
                return ResourceManager.GetString("CzgChainsCommands2_ChangeRealChainPhaseSensorOutput_CreateCommand_Изменение_датчика", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_диапазона_датчика.
        /// </summary>
        internal static string CzgChainsCommands2_ChangeRealChainPhaseSensorOutput_CreateCommand_Изменение_диапазона_датчика {
            get {
                return ResourceManager.GetString("CzgChainsCommands2_ChangeRealChainPhaseSensorOutput_CreateCommand_Изменение_диапазона_датчика", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_измерительного_блока.
        /// </summary>
        internal static string CzgChainsCommands2_ChangeRealChainPhaseSensorOutput_CreateCommand_Изменение_измерительного_блока {
            get {
                return ResourceManager.GetString("CzgChainsCommands2_ChangeRealChainPhaseSensorOutput_CreateCommand_Изменение_измерительного_блока", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_диапазона_выхода_датчика_р.
        /// </summary>
        internal static string CzgChainsCommands2_ChangeRealChainSensorDiapasonIndex_CreateCommand_Изменение_диапазона_выхода_датчика_реальной_цепи {
            get {
                return ResourceManager.GetString("CzgChainsCommands2_ChangeRealChainSensorDiapasonIndex_CreateCommand_Изменение_диапазона_выхода_датчика_реальной_цепи", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_виртуального_блока_цепи_т.
        /// </summary>
        internal static string CzgChainsCommands2_ChangeTelemetryChainVAnalogBlock_CreateCommand_Изменение_виртуального_блока_цепи_телеметрии {
            get {
                return ResourceManager.GetString("CzgChainsCommands2_ChangeTelemetryChainVAnalogBlock_CreateCommand_Изменение_виртуального_блока_цепи_телеметрии", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_входа_виртуального_аналогов.
        /// </summary>
        internal static string CzgChainsCommands2_ChangeTelemetryChainVAnalogInput_CreateCommand_Изменение_входа_виртуального_аналогового_блока_цепи_телеметрии {
            get {
                return ResourceManager.GetString("CzgChainsCommands2_ChangeTelemetryChainVAnalogInput_CreateCommand_Изменение_входа_виртуального_аналогового_блока_цепи_телеметрии", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Разрешение_цепи_от_входа_матрицы_.
        /// </summary>
        internal static string CzgChainsCommands2_CreateChainEnabledByIMOS_CreateCommand_Разрешение_цепи_от_входа_матрицы_ {
            get {
                return ResourceManager.GetString("CzgChainsCommands2_CreateChainEnabledByIMOS_CreateCommand_Разрешение_цепи_от_входа_матрицы_", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени _лин.
        /// </summary>
        internal static string CzgChainsCommands2_CreateLinearChain_CreateCommand__лин {
            get {
                return ResourceManager.GetString("CzgChainsCommands2_CreateLinearChain_CreateCommand__лин", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Группа_1.
        /// </summary>
        internal static string CzgChainsCommands2_CreateLinearChain_Group1_CreateCommand {
            get {
                return ResourceManager.GetString("CzgChainsCommands2_CreateLinearChain_Group1_CreateCommand", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Группа_11.
        /// </summary>
        internal static string CzgChainsCommands2_CreateLinearChain_Group11_CreateCommand {
            get {
                return ResourceManager.GetString("CzgChainsCommands2_CreateLinearChain_Group11_CreateCommand", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Создание_универсального_цифрового_фильтра.
        /// </summary>
        internal static string CzgChainsCommands2_CreateUCF_CreateCommand_Создание_универсального_цифрового_фильтра {
            get {
                return ResourceManager.GetString("CzgChainsCommands2_CreateUCF_CreateCommand_Создание_универсального_цифрового_фильтра", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Создание_виртуальной_цепи_.
        /// </summary>
        internal static string CzgChainsCommands2_CreateVirtualChain_CreateCommand_Создание_виртуальной_цепи_ {
            get {
                return ResourceManager.GetString("CzgChainsCommands2_CreateVirtualChain_CreateCommand_Создание_виртуальной_цепи_", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Перемещение_цепей_вниз_.
        /// </summary>
        internal static string CzgChainsCommands2_MoveDownChains_CreateCommand_Перемещение_цепей_вниз_ {
            get {
                return ResourceManager.GetString("CzgChainsCommands2_MoveDownChains_CreateCommand_Перемещение_цепей_вниз_", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Перемещение_цепей_вверх_.
        /// </summary>
        internal static string CzgChainsCommands2_MoveUpChains_CreateCommand_Перемещение_цепей_вверх_ {
            get {
                return ResourceManager.GetString("CzgChainsCommands2_MoveUpChains_CreateCommand_Перемещение_цепей_вверх_", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Умножение_цепи_на_число_.
        /// </summary>
        internal static string CzgChainsCommands2_MultiplyChainByNumber_CreateCommand_Умножение_цепи_на_число_ {
            get {
                return ResourceManager.GetString("CzgChainsCommands2_MultiplyChainByNumber_CreateCommand_Умножение_цепи_на_число_", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Удаление_цепей.
        /// </summary>
        internal static string CzgChainsCommands2_RemoveChainPhases_CreateCommand_Удаление_цепей {
            get {
                return ResourceManager.GetString("CzgChainsCommands2_RemoveChainPhases_CreateCommand_Удаление_цепей", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Вычитание_двух_цепей_.
        /// </summary>
        internal static string CzgChainsCommands2_SubTwoChainGroups_CreateCommand_Вычитание_двух_цепей_ {
            get {
                return ResourceManager.GetString("CzgChainsCommands2_SubTwoChainGroups_CreateCommand_Вычитание_двух_цепей_", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Вычитание_фаз_двух_цепей_.
        /// </summary>
        internal static string CzgChainsCommands2_SubTwoChains_CreateCommand_Вычитание_фаз_двух_цепей_ {
            get {
                return ResourceManager.GetString("CzgChainsCommands2_SubTwoChains_CreateCommand_Вычитание_фаз_двух_цепей_", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Сложение_двух_цепей_.
        /// </summary>
        internal static string CzgChainsCommands2_SumTwoChainGroups_CreateCommand_Сложение_двух_цепей_ {
            get {
                return ResourceManager.GetString("CzgChainsCommands2_SumTwoChainGroups_CreateCommand_Сложение_двух_цепей_", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Сложение_фаз_двух_цепей_.
        /// </summary>
        internal static string CzgChainsCommands2_SumTwoChains_CreateCommand_Сложение_фаз_двух_цепей_ {
            get {
                return ResourceManager.GetString("CzgChainsCommands2_SumTwoChains_CreateCommand_Сложение_фаз_двух_цепей_", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени VirtualCalc.
        /// </summary>
        internal static string CzgChainsCommands2_VirtualCalc {
            get {
                return ResourceManager.GetString("CzgChainsCommands2_VirtualCalc", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Вычисляемая.
        /// </summary>
        internal static string CzgChainViewModel_ChainType_Вычисляемая {
            get {
                return ResourceManager.GetString("CzgChainViewModel_ChainType_Вычисляемая", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Прореживаемая.
        /// </summary>
        internal static string CzgChainViewModel_ChainType_Прореживаемая {
            get {
                return ResourceManager.GetString("CzgChainViewModel_ChainType_Прореживаемая", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Реальная.
        /// </summary>
        internal static string CzgChainViewModel_ChainType_Реальная {
            get {
                return ResourceManager.GetString("CzgChainViewModel_ChainType_Реальная", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_разрешения_проверки__0_.
        /// </summary>
        internal static string CZGChecksControl_ChangeCheckEnable_Изменение_разрешения_проверки__0_ {
            get {
                return ResourceManager.GetString("CZGChecksControl_ChangeCheckEnable_Изменение_разрешения_проверки__0_", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_количества_ошибок_проверки.
        /// </summary>
        internal static string CZGChecksControl_ChangeCheckErrorCount_Изменение_количества_ошибок_проверки__0_ {
            get {
                return ResourceManager.GetString("CZGChecksControl_ChangeCheckErrorCount_Изменение_количества_ошибок_проверки__0_", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_периода_проверки__0_.
        /// </summary>
        internal static string CZGChecksControl_ChangeCheckPeriod_Изменение_периода_проверки__0_ {
            get {
                return ResourceManager.GetString("CZGChecksControl_ChangeCheckPeriod_Изменение_периода_проверки__0_", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени ВС_блока_отключения.
        /// </summary>
        internal static string CZGChecksControl_CheckNameList_ВС_блока_отключения {
            get {
                return ResourceManager.GetString("CZGChecksControl_CheckNameList_ВС_блока_отключения", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени ВС_блока_приёмных_цепей.
        /// </summary>
        internal static string CZGChecksControl_CheckNameList_ВС_блока_приёмных_цепей {
            get {
                return ResourceManager.GetString("CZGChecksControl_CheckNameList_ВС_блока_приёмных_цепей", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени ВС_блока_сигнализации.
        /// </summary>
        internal static string CZGChecksControl_CheckNameList_ВС_блока_сигнализации {
            get {
                return ResourceManager.GetString("CZGChecksControl_CheckNameList_ВС_блока_сигнализации", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Все_проверки.
        /// </summary>
        internal static string CZGChecksControl_CheckNameList_Все_проверки {
            get {
                return ResourceManager.GetString("CZGChecksControl_CheckNameList_Все_проверки", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени ЛС_блока_отключения.
        /// </summary>
        internal static string CZGChecksControl_CheckNameList_ЛС_блока_отключения {
            get {
                return ResourceManager.GetString("CZGChecksControl_CheckNameList_ЛС_блока_отключения", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени ЛС_блока_приёмных_цепей.
        /// </summary>
        internal static string CZGChecksControl_CheckNameList_ЛС_блока_приёмных_цепей {
            get {
                return ResourceManager.GetString("CZGChecksControl_CheckNameList_ЛС_блока_приёмных_цепей", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени ЛС_блока_сигнализации.
        /// </summary>
        internal static string CZGChecksControl_CheckNameList_ЛС_блока_сигнализации {
            get {
                return ResourceManager.GetString("CZGChecksControl_CheckNameList_ЛС_блока_сигнализации", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Неверно_введено_значение_интервала.
        /// </summary>
        internal static string CZGChecksControl_dtGrdVwChecks_CellValidating_Неверно_введено_значение_интервала__Введите_целое_неотрицательное_число_ {
            get {
                return ResourceManager.GetString("CZGChecksControl_dtGrdVwChecks_CellValidating_Неверно_введено_значение_интервала__Введите_целое_неотрицательное_число_", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Неверно_введено_значение_количества_о.
        /// </summary>
        internal static string CZGChecksControl_dtGrdVwChecks_CellValidating_Неверно_введено_значение_количества_ошибок__Введите_целое_неотрицательное_число_ {
            get {
                return ResourceManager.GetString("CZGChecksControl_dtGrdVwChecks_CellValidating_Неверно_введено_значение_количества_ошибок__Введите_целое_неотрицательное_число_", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Добавление_элементов.
        /// </summary>
        internal static string CzgConfig_ProtectsView_Добавление_элементов {
            get {
                return ResourceManager.GetString("CzgConfig_ProtectsView_Добавление_элементов", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Количество_защит.
        /// </summary>
        internal static string CzgConfig_ProtectsView_Количество_защит {
            get {
                return ResourceManager.GetString("CzgConfig_ProtectsView_Количество_защит", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Создана_защита.
        /// </summary>
        internal static string CzgConfig_ProtectsView_Создана_защита {
            get {
                return ResourceManager.GetString("CzgConfig_ProtectsView_Создана_защита", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_имени_шкафа.
        /// </summary>
        internal static string CZGConfigPropertiesForm_ChangeCabinetName_Изменение_имени_шкафа {
            get {
                return ResourceManager.GetString("CZGConfigPropertiesForm_ChangeCabinetName_Изменение_имени_шкафа", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_номера_шкафа.
        /// </summary>
        internal static string CZGConfigPropertiesForm_ChangeCabinetNumber_Изменение_номера_шкафа {
            get {
                return ResourceManager.GetString("CZGConfigPropertiesForm_ChangeCabinetNumber_Изменение_номера_шкафа", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_имени_поставки.
        /// </summary>
        internal static string CZGConfigPropertiesForm_ChangeDeliveryName_Изменение_имени_поставки {
            get {
                return ResourceManager.GetString("CZGConfigPropertiesForm_ChangeDeliveryName_Изменение_имени_поставки", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_полукомплекта.
        /// </summary>
        internal static string CZGConfigPropertiesForm_ChangeEHalf_Изменение_полукомплекта {
            get {
                return ResourceManager.GetString("CZGConfigPropertiesForm_ChangeEHalf_Изменение_полукомплекта", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_калибровочного_значения_ап.
        /// </summary>
        internal static string CZGConfigPropertiesForm_ChangeHardwareSyncCalibratingValue_Изменение_калибровочного_значения_аппаратной_синхронизации {
            get {
                return ResourceManager.GetString("CZGConfigPropertiesForm_ChangeHardwareSyncCalibratingValue_Изменение_калибровочного_значения_аппаратной_синхронизации", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_разрешения_аппаратной_синх.
        /// </summary>
        internal static string CZGConfigPropertiesForm_ChangeHardwareSyncEnable_Изменение_разрешения_аппаратной_синхронизации {
            get {
                return ResourceManager.GetString("CZGConfigPropertiesForm_ChangeHardwareSyncEnable_Изменение_разрешения_аппаратной_синхронизации", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_фиксируемого_перехода_сигн.
        /// </summary>
        internal static string CZGConfigPropertiesForm_ChangeHardwareSyncFixEdge_Изменение_фиксируемого_перехода_сигнала_от_ПрЦ_аппаратной_синхронизации {
            get {
                return ResourceManager.GetString("CZGConfigPropertiesForm_ChangeHardwareSyncFixEdge_Изменение_фиксируемого_перехода_сигнала_от_ПрЦ_аппаратной_синхронизации", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_приёмной_цепи_аппаратной_с.
        /// </summary>
        internal static string CZGConfigPropertiesForm_ChangeHardwareSyncReceptCircuit_Изменение_приёмной_цепи_аппаратной_синхронизации {
            get {
                return ResourceManager.GetString("CZGConfigPropertiesForm_ChangeHardwareSyncReceptCircuit_Изменение_приёмной_цепи_аппаратной_синхронизации", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_задержки_аппаратной_синхрон.
        /// </summary>
        internal static string CZGConfigPropertiesForm_ChangeHardwareSyncTimeDelay_Изменение_задержки_аппаратной_синхронизации {
            get {
                return ResourceManager.GetString("CZGConfigPropertiesForm_ChangeHardwareSyncTimeDelay_Изменение_задержки_аппаратной_синхронизации", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_задержки_интерфейса__0_.
        /// </summary>
        internal static string CZGConfigPropertiesForm_ChangeInterfaceDelay_Изменение_задержки_интерфейса__0_ {
            get {
                return ResourceManager.GetString("CZGConfigPropertiesForm_ChangeInterfaceDelay_Изменение_задержки_интерфейса__0_", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_скорости_интерфейса__0_.
        /// </summary>
        internal static string CZGConfigPropertiesForm_ChangeInterfaceSpeed_Изменение_скорости_интерфейса__0_ {
            get {
                return ResourceManager.GetString("CZGConfigPropertiesForm_ChangeInterfaceSpeed_Изменение_скорости_интерфейса__0_", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_разрешения_записи_через_ин.
        /// </summary>
        internal static string CZGConfigPropertiesForm_ChangeInterfaceWriteEnabled_Изменение_разрешения_записи_через_интерфейс__0_ {
            get {
                return ResourceManager.GetString("CZGConfigPropertiesForm_ChangeInterfaceWriteEnabled_Изменение_разрешения_записи_через_интерфейс__0_", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_защищаемых_объектов.
        /// </summary>
        internal static string CZGConfigPropertiesForm_ChangeProtectObject_Изменение_защищаемых_объектов {
            get {
                return ResourceManager.GetString("CZGConfigPropertiesForm_ChangeProtectObject_Изменение_защищаемых_объектов", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_списка_защищаемых_объектов.
        /// </summary>
        internal static string CZGConfigPropertiesForm_ChangeProtectObjectList_Изменение_списка_защищаемых_объектов {
            get {
                return ResourceManager.GetString("CZGConfigPropertiesForm_ChangeProtectObjectList_Изменение_списка_защищаемых_объектов", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_разрешения_удалённого_сбро.
        /// </summary>
        internal static string CZGConfigPropertiesForm_ChangeResetFromASUEnable_Изменение_разрешения_удалённого_сброса {
            get {
                return ResourceManager.GetString("CZGConfigPropertiesForm_ChangeResetFromASUEnable_Изменение_разрешения_удалённого_сброса", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_интерфейса_программной_син.
        /// </summary>
        internal static string CZGConfigPropertiesForm_ChangeSoftwareSyncInterface_Изменение_интерфейса_программной_синхронизации {
            get {
                return ResourceManager.GetString("CZGConfigPropertiesForm_ChangeSoftwareSyncInterface_Изменение_интерфейса_программной_синхронизации", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_корректировки_программной_.
        /// </summary>
        internal static string CZGConfigPropertiesForm_ChangeSoftwareSyncTimeCorrection_Изменение_корректировки_программной_синхронизации {
            get {
                return ResourceManager.GetString("CZGConfigPropertiesForm_ChangeSoftwareSyncTimeCorrection_Изменение_корректировки_программной_синхронизации", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_сетевого_адреса_терминала.
        /// </summary>
        internal static string CZGConfigPropertiesForm_ChangeTerminalNetworkAddress_Изменение_сетевого_адреса_терминала {
            get {
                return ResourceManager.GetString("CZGConfigPropertiesForm_ChangeTerminalNetworkAddress_Изменение_сетевого_адреса_терминала", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_уникального_номера_шкафа.
        /// </summary>
        internal static string CZGConfigPropertiesForm_ChangeUniqCabinetNumber_Изменение_уникального_номера_шкафа {
            get {
                return ResourceManager.GetString("CZGConfigPropertiesForm_ChangeUniqCabinetNumber_Изменение_уникального_номера_шкафа", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Параметры_конфигурации.
        /// </summary>
        internal static string CZGConfigPropertiesForm_CZGConfigPropertiesForm_Параметры_конфигурации {
            get {
                return ResourceManager.GetString("CZGConfigPropertiesForm_CZGConfigPropertiesForm_Параметры_конфигурации", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени CZG_генератор__Редактирвоание_инт.
        /// </summary>
        internal static string CZGConfigPropertiesForm_dtGrdVwInterfaces_CellValidating_CZG_генератор__Редактирвоание_интерфейсов_ {
            get {
                return ResourceManager.GetString("CZGConfigPropertiesForm_dtGrdVwInterfaces_CellValidating_CZG_генератор__Редактирвоание_интерфейсов_", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Неверно_введено_значене_задержки.
        /// </summary>
        internal static string CZGConfigPropertiesForm_dtGrdVwInterfaces_CellValidating_Неверно_введено_значене_задержки__Введите_неотрицательное_целое_число_ {
            get {
                return ResourceManager.GetString("CZGConfigPropertiesForm_dtGrdVwInterfaces_CellValidating_Неверно_введено_значене_задержки__Введите_неотрицательное_целое_число_", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени _нет_.
        /// </summary>
        internal static string CZGConfigPropertiesForm_GetReceptCircuitTitle__нет_ {
            get {
                return ResourceManager.GetString("CZGConfigPropertiesForm_GetReceptCircuitTitle__нет_", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Неверно_введён_номер_шкафа.
        /// </summary>
        internal static string CZGConfigPropertiesForm_txtBxCabinetNumber_Validated_Неверно_введён_номер_шкафа__Введите_целое_положительное_число_ {
            get {
                return ResourceManager.GetString("CZGConfigPropertiesForm_txtBxCabinetNumber_Validated_Неверно_введён_номер_шкафа__Введите_целое_положительное_число_", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени CZG_генератор__Редактирование_адре.
        /// </summary>
        internal static string CZGConfigPropertiesForm_txtBxTerminalNetworkAddress_Validating_CZG_генератор__Редактирование_адреса_терминала_ {
            get {
                return ResourceManager.GetString("CZGConfigPropertiesForm_txtBxTerminalNetworkAddress_Validating_CZG_генератор__Редактирование_адреса_терминала_", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Неверно_введено_значене_адреса_терми.
        /// </summary>
        internal static string CZGConfigPropertiesForm_txtBxTerminalNetworkAddress_Validating_Неверно_введено_значене_адреса_терминала__Введите_неотрицательное_целое_число_ {
            get {
                return ResourceManager.GetString("CZGConfigPropertiesForm_txtBxTerminalNetworkAddress_Validating_Неверно_введено_значене_адреса_терминала__Введите_неотрицательное_целое_число_", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Неверно_введён_уникальный_номер_шка.
        /// </summary>
        internal static string CZGConfigPropertiesForm_txtBxUniqCabinetNumber_Validated_Неверно_введён_уникальный_номер_шкафа__Введите_целое_положительное_число_ {
            get {
                return ResourceManager.GetString("CZGConfigPropertiesForm_txtBxUniqCabinetNumber_Validated_Неверно_введён_уникальный_номер_шкафа__Введите_целое_положительное_число_", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Параметры_конфигурации_.
        /// </summary>
        internal static string CzgConfigSettingsView2__ViewName_Параметры_конфигурации {
            get {
                return ResourceManager.GetString("CzgConfigSettingsView2__ViewName_Параметры_конфигурации", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Добавление_защищаемого_подобъета.
        /// </summary>
        internal static string CzgConfigSettingsView2_AddProtectObject_Добавление_защищаемого_подобъекта {
            get {
                return ResourceManager.GetString("CzgConfigSettingsView2_AddProtectObject_Добавление_защищаемого_подобъекта", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_имени_шкафа.
        /// </summary>
        internal static string CzgConfigSettingsView2_ChangeCabinetName_Изменение_имени_шкафа {
            get {
                return ResourceManager.GetString("CzgConfigSettingsView2_ChangeCabinetName_Изменение_имени_шкафа", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_заводского_номера_терминал.
        /// </summary>
        internal static string CzgConfigSettingsView2_ChangeCabinetNumber_Изменение_заводского_номера_терминала {
            get {
                return ResourceManager.GetString("CzgConfigSettingsView2_ChangeCabinetNumber_Изменение_заводского_номера_терминала", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_номера_шкафа.
        /// </summary>
        internal static string CzgConfigSettingsView2_ChangeCabinetNumber_Изменение_номера_шкафа {
            get {
                return ResourceManager.GetString("CzgConfigSettingsView2_ChangeCabinetNumber_Изменение_номера_шкафа", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_номера_конфигурации.
        /// </summary>
        internal static string CzgConfigSettingsView2_ChangeConfVer_Изменение_номера_конфигурации {
            get {
                return ResourceManager.GetString("CzgConfigSettingsView2_ChangeConfVer_Изменение_номера_конфигурации", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_имени_поставки.
        /// </summary>
        internal static string CzgConfigSettingsView2_ChangeDeliveryName_Изменение_имени_поставки {
            get {
                return ResourceManager.GetString("CzgConfigSettingsView2_ChangeDeliveryName_Изменение_имени_поставки", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_полукомплекта.
        /// </summary>
        internal static string CzgConfigSettingsView2_ChangeEHalf_Изменение_полукомплекта {
            get {
                return ResourceManager.GetString("CzgConfigSettingsView2_ChangeEHalf_Изменение_полукомплекта", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменения_коментария_к_ФС_на_англий.
        /// </summary>
        internal static string CzgConfigSettingsView2_ChangeFSDescrEN_Изменения_коментария_к_ФС_на_английском {
            get {
                return ResourceManager.GetString("CzgConfigSettingsView2_ChangeFSDescrEN_Изменения_коментария_к_ФС_на_английском", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменения_коментария_к_ФС_на_испанс.
        /// </summary>
        internal static string CzgConfigSettingsView2_ChangeFSDescrEN_Изменения_коментария_к_ФС_на_испанском {
            get {
                return ResourceManager.GetString("CzgConfigSettingsView2_ChangeFSDescrEN_Изменения_коментария_к_ФС_на_испанском", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменения_коментария_к_ФС_на_русском.
        /// </summary>
        internal static string CzgConfigSettingsView2_ChangeFSDescrRU_Изменения_коментария_к_ФС_на_русском {
            get {
                return ResourceManager.GetString("CzgConfigSettingsView2_ChangeFSDescrRU_Изменения_коментария_к_ФС_на_русском", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_номера_функциональной_схемы.
        /// </summary>
        internal static string CzgConfigSettingsView2_ChangeFuncSchVer_Изменение_номера_функциональной_схемы {
            get {
                return ResourceManager.GetString("CzgConfigSettingsView2_ChangeFuncSchVer_Изменение_номера_функциональной_схемы", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени ChangeHwRev.
        /// </summary>
        internal static string CzgConfigSettingsView2_ChangeHwRev {
            get {
                return ResourceManager.GetString("CzgConfigSettingsView2_ChangeHwRev", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_защищаемых_объектов.
        /// </summary>
        internal static string CzgConfigSettingsView2_ChangeProtectObject_Изменение_защищаемых_объектов {
            get {
                return ResourceManager.GetString("CzgConfigSettingsView2_ChangeProtectObject_Изменение_защищаемых_объектов", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_имени_защищаемого_объекта.
        /// </summary>
        internal static string CzgConfigSettingsView2_ChangeProtectObjectName_Изменение_имени_защищаемого_объекта {
            get {
                return ResourceManager.GetString("CzgConfigSettingsView2_ChangeProtectObjectName_Изменение_имени_защищаемого_объекта", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_короткого_имени_защищаемог.
        /// </summary>
        internal static string CzgConfigSettingsView2_ChangeProtectSubObjectShortName_Изменение_короткого_имени_защищаемого_объекта {
            get {
                return ResourceManager.GetString("CzgConfigSettingsView2_ChangeProtectSubObjectShortName_Изменение_короткого_имени_защищаемого_объекта", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_имени_терминала.
        /// </summary>
        internal static string CzgConfigSettingsView2_ChangeTerminalName_Изменение_имени_терминала {
            get {
                return ResourceManager.GetString("CzgConfigSettingsView2_ChangeTerminalName_Изменение_имени_терминала", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_заводского_номера_шкафа.
        /// </summary>
        internal static string CzgConfigSettingsView2_ChangeUniqCabinetNumber_Изменение_заводского_номера_шкафа {
            get {
                return ResourceManager.GetString("CzgConfigSettingsView2_ChangeUniqCabinetNumber_Изменение_заводского_номера_шкафа", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Изменение_уникального_номера_шкафа.
        /// </summary>
        internal static string CzgConfigSettingsView2_ChangeUniqCabinetNumber_Изменение_уникального_номера_шкафа {
            get {
                return ResourceManager.GetString("CzgConfigSettingsView2_ChangeUniqCabinetNumber_Изменение_уникального_номера_шкафа", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени ChangingObjectElectricEnergyIndustry.
        /// </summary>
        internal static string CzgConfigSettingsView2_ChangingObjectElectricEnergyIndustry {
            get {
                return ResourceManager.GetString("CzgConfigSettingsView2_ChangingObjectElectricEnergyIndustry", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени ChangingSubjectElectricEnergyIndustry.
        /// </summary>
        internal static string CzgConfigSettingsView2_ChangingSubjectElectricEnergyIndustry {
            get {
                return ResourceManager.GetString("CzgConfigSettingsView2_ChangingSubjectElectricEnergyIndustry", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени ChangingTerritorialEnergySystem.
        /// </summary>
        internal static string CzgConfigSettingsView2_ChangingTerritorialEnergySystem {
            get {
                return ResourceManager.GetString("CzgConfigSettingsView2_ChangingTerritorialEnergySystem", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Cabinet_serial_number.
        /// </summary>
        internal static string CzgConfigSettingsView2_OnUpdatingView_Cabinet_serial_number {
            get {
                return ResourceManager.GetString("CzgConfigSettingsView2_OnUpdatingView_Cabinet_serial_number", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Terminal_serial_number.
        /// </summary>
        internal static string CzgConfigSettingsView2_OnUpdatingView_Terminal_serial_number {
            get {
                return ResourceManager.GetString("CzgConfigSettingsView2_OnUpdatingView_Terminal_serial_number", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Удаление_защищаемого_подобъекта.
        /// </summary>
        internal static string CzgConfigSettingsView2_RemoveProtectObject_Удаление_защищаемого_подобъекта {
            get {
                return ResourceManager.GetString("CzgConfigSettingsView2_RemoveProtectObject_Удаление_защищаемого_подобъекта", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Неверно_введён_заводской_номер_терми.
        /// </summary>
        internal static string CzgConfigSettingsView2_txtBxCabinetNumber_Validated_Неверно_введён_заводской_номер_терминала__Введите_целое_число_в_диапазоне___0___1__ {
            get {
                return ResourceManager.GetString("CzgConfigSettingsView2_txtBxCabinetNumber_Validated_Неверно_введён_заводской_номер_терминала__Введите_целое_число_в_диапазоне___0___1__", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Неверно_введён_номер_шкафа__Введите.
        /// </summary>
        internal static string CzgConfigSettingsView2_txtBxCabinetNumber_Validated_Неверно_введён_номер_шкафа__Введите_целое_число_в_диапазоне___0___1__ {
            get {
                return ResourceManager.GetString("CzgConfigSettingsView2_txtBxCabinetNumber_Validated_Неверно_введён_номер_шкафа__Введите_целое_число_в_диапазоне___0___1__", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Неверно_указана_версия_конфигурации_.
        /// </summary>
        internal static string CzgConfigSettingsView2_txtBxConfVers_Validated_Неверно_указана_версия_конфигурации__Введите_целое_положительное_число_ {
            get {
                return ResourceManager.GetString("CzgConfigSettingsView2_txtBxConfVers_Validated_Неверно_указана_версия_конфигурации__Введите_целое_положительное_число_", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Неверно_указана_версия_функциональной.
        /// </summary>
        internal static string CzgConfigSettingsView2_txtBxFuncSchVers_Validated_Неверно_указана_версия_функциональной_схемы__Введите_целое_положительное_число_ {
            get {
                return ResourceManager.GetString("CzgConfigSettingsView2_txtBxFuncSchVers_Validated_Неверно_указана_версия_функциональной_схемы__Введите_целое_положительное_число_", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Неверно_введён_заводской_номер_шка.
        /// </summary>
        internal static string CzgConfigSettingsView2_txtBxUniqCabinetNumber_Validated_Неверно_введён_заводской_номер_шкафа__Введите_целое_число_в_диапазоне___0___1___ {
            get {
                return ResourceManager.GetString("CzgConfigSettingsView2_txtBxUniqCabinetNumber_Validated_Неверно_введён_заводской_номер_шкафа__Введите_целое_число_в_диапазоне___0___1___", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени Неверно_введён_уникальный_номер_шка.
        /// </summary>
        internal static string CzgConfigSettingsView2_txtBxUniqCabinetNumber_Validated_Неверно_введён_уникальный_номер_шкафа__Введите_целое_число_в_диапазоне___0___1__ {
            get {
                return ResourceManager.GetString("CzgConfigSettingsView2_txtBxUniqCabinetNumber_Validated_Неверно_введён_уникальный_номер_шкафа__Введите_целое_число_в_диапазоне___0___1__", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени ВведёнНедопустимыйСимвол.
        /// </summary>
        internal static string CzgConfigSettingsView2_ValidСhar {
            get {
                return ResourceManager.GetString("CzgConfigSettingsView2_ValidСhar", resourceCulture);
            }
        }

        /// <summary>
        ///   Возвращает строку, локализованную для имени ВведённаяСтрокаПревышаетМаксимальнуюДл.
        /// </summary>
        internal static string CzgConfigSettingsView2l_MaximumLengthCharacter {
            get {
                return ResourceManager.GetString("CzgConfigSettingsView2l_MaximumLengthCharacter", resourceCulture);
            }
        }
    }
}
