namespace Melrevio.CZGForms.Properties {
    internal partial class Resources {
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Виртуальный.
        /// </summary>
        internal static string AnalogInputsForm_UpdateCurrentVectorView_Виртуальный {
            get {
                return ResourceManager.GetString("AnalogInputsForm_UpdateCurrentVectorView_Виртуальный", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вычисляемый.
        /// </summary>
        internal static string AnalogInputsForm_UpdateCurrentVectorView_Вычисляемый {
            get {
                return ResourceManager.GetString("AnalogInputsForm_UpdateCurrentVectorView_Вычисляемый", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вычисляется исходя из параметров векторов аргументов.
        /// </summary>
        internal static string AnalogInputsForm_UpdateCurrentVectorView_Вычисляется_исходя_из_параметров_векторов_аргументов {
            get {
                return ResourceManager.GetString("AnalogInputsForm_UpdateCurrentVectorView_Вычисляется_исходя_из_параметров_векторов" +
                        "_аргументов", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Защитный.
        /// </summary>
        internal static string AnalogInputsForm_UpdateCurrentVectorView_Защитный {
            get {
                return ResourceManager.GetString("AnalogInputsForm_UpdateCurrentVectorView_Защитный", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Реальный.
        /// </summary>
        internal static string AnalogInputsForm_UpdateCurrentVectorView_Реальный {
            get {
                return ResourceManager.GetString("AnalogInputsForm_UpdateCurrentVectorView_Реальный", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Средний.
        /// </summary>
        internal static string AnalogInputsForm_UpdateCurrentVectorView_Средний {
            get {
                return ResourceManager.GetString("AnalogInputsForm_UpdateCurrentVectorView_Средний", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Без группы.
        /// </summary>
        internal static string AnalogInputsGroupsForm_LoadConfig_NoGroup {
            get {
                return ResourceManager.GetString("AnalogInputsGroupsForm_LoadConfig_NoGroup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Группа.
        /// </summary>
        internal static string AnalogInputsGroupsForm_toolStripButtonAdd_Click_Group {
            get {
                return ResourceManager.GetString("AnalogInputsGroupsForm_toolStripButtonAdd_Click_Group", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение имени разъёма входа на клеммнике аналогового входа &quot;{0}&quot;.
        /// </summary>
        internal static string AnalogInputTerminalsView_ChangeAnalogInputInputTerminalJumperName_Изменение_имени_разъёма_входа_на_клеммнике_аналогового_входа__0_ {
            get {
                return ResourceManager.GetString("AnalogInputTerminalsView_ChangeAnalogInputInputTerminalJumperName_Изменение_имени_р" +
                        "азъёма_входа_на_клеммнике_аналогового_входа__0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение имени аналогового входа &quot;{0}&quot;.
        /// </summary>
        internal static string AnalogInputTerminalsView_ChangeAnalogInputName_Изменение_имени_аналогового_входа__0_ {
            get {
                return ResourceManager.GetString("AnalogInputTerminalsView_ChangeAnalogInputName_Изменение_имени_аналогового_входа__" +
                        "0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение имени разъёма выхода на клеммнике аналогового входа &quot;{0}&quot;.
        /// </summary>
        internal static string AnalogInputTerminalsView_ChangeAnalogInputOutputTerminalJumperName_Изменение_имени_разъёма_выхода_на_клеммнике_аналогового_входа__0_ {
            get {
                return ResourceManager.GetString("AnalogInputTerminalsView_ChangeAnalogInputOutputTerminalJumperName_Изменение_имени_" +
                        "разъёма_выхода_на_клеммнике_аналогового_входа__0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение имени фазы аналогового входа шкафа &quot;{0}&quot;.
        /// </summary>
        internal static string AnalogInputTerminalsView_ChangeAnalogInputPhaseName_Изменение_имени_фазы_аналогового_входа_шкафа__0_ {
            get {
                return ResourceManager.GetString("AnalogInputTerminalsView_ChangeAnalogInputPhaseName_Изменение_имени_фазы_аналоговог" +
                        "о_входа_шкафа__0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение номера входа разъёма датчика аналогового входа &quot;{0}&quot;.
        /// </summary>
        internal static string AnalogInputTerminalsView_ChangeAnalogInputSensorSlotInputConnectorNumber_Изменение_номера_входа_разъёма_датчика_аналогового_входа__0_ {
            get {
                return ResourceManager.GetString("AnalogInputTerminalsView_ChangeAnalogInputSensorSlotInputConnectorNumber_Изменение_н" +
                        "омера_входа_разъёма_датчика_аналогового_входа__0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение имени разъёма датчика аналогового выхода &quot;{0}&quot;.
        /// </summary>
        internal static string AnalogInputTerminalsView_ChangeAnalogInputSensorSlotName_Изменение_имени_разъёма_датчика_аналогового_выхода__0_ {
            get {
                return ResourceManager.GetString("AnalogInputTerminalsView_ChangeAnalogInputSensorSlotName_Изменение_имени_разъёма_дат" +
                        "чика_аналогового_выхода__0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение номера выхода разъёма датчика аналогового входа &quot;{0}&quot;.
        /// </summary>
        internal static string AnalogInputTerminalsView_ChangeAnalogInputSensorSlotOutputConnectorNumber_Изменение_номера_выхода_разъёма_датчика_аналогового_входа__0_ {
            get {
                return ResourceManager.GetString("AnalogInputTerminalsView_ChangeAnalogInputSensorSlotOutputConnectorNumber_Изменение_н" +
                        "омера_выхода_разъёма_датчика_аналогового_входа__0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение номера входа разъёма БИ аналогового входа &quot;{0}&quot;.
        /// </summary>
        internal static string AnalogInputTerminalsView_ChangeAnalogInputSgSlotInputConnectorNumber_Изменение_номера_входа_разъёма_БИ_аналогового_входа__0_ {
            get {
                return ResourceManager.GetString("AnalogInputTerminalsView_ChangeAnalogInputSgSlotInputConnectorNumber_Изменение_номер" +
                        "а_входа_разъёма_БИ_аналогового_входа__0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение имени разъёма БИ аналогового входа &quot;{0}&quot;.
        /// </summary>
        internal static string AnalogInputTerminalsView_ChangeAnalogInputSgSlotName_Изменение_имени_разъёма_БИ_аналогового_входа__0_ {
            get {
                return ResourceManager.GetString("AnalogInputTerminalsView_ChangeAnalogInputSgSlotName_Изменение_имени_разъёма_БИ_анал" +
                        "огового_входа__0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение номера выхода разъёма БИ аналогового входа &quot;{0}&quot;.
        /// </summary>
        internal static string AnalogInputTerminalsView_ChangeAnalogInputSgSlotOutputConnectorNumber_Изменение_номера_выхода_разъёма_БИ_аналогового_входа__0_ {
            get {
                return ResourceManager.GetString("AnalogInputTerminalsView_ChangeAnalogInputSgSlotOutputConnectorNumber_Изменение_номе" +
                        "ра_выхода_разъёма_БИ_аналогового_входа__0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значение имеет неверный формат! Введите целое неотрицательное число..
        /// </summary>
        internal static string AnalogInputTerminalsView_dataGridView_CellValidating_Значение_имеет_неверный_формат__Введите_целое_неотрицательное_число_ {
            get {
                return ResourceManager.GetString("AnalogInputTerminalsView_dataGridView_CellValidating_Значение_имеет_неверный_формат" +
                        "__Введите_целое_неотрицательное_число_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Редактирование клеммников.
        /// </summary>
        internal static string AnalogInputTerminalsView_dataGridView_CellValidating_Редактирование_клеммников {
            get {
                return ResourceManager.GetString("AnalogInputTerminalsView_dataGridView_CellValidating_Редактирование_клеммников", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Импорт аналоговых входов шкафа (клеммников) из таблицы входов шкафа.
        /// </summary>
        internal static string AnalogInputTerminalsView_ImportShkafAnalogInputsFromShkafInputsTable_Импорт_аналоговых_входов_шкафа__клеммников__из_таблицы_входов_шкафа {
            get {
                return ResourceManager.GetString("AnalogInputTerminalsView_ImportShkafAnalogInputsFromShkafInputsTable_Импорт_аналогов" +
                        "ых_входов_шкафа__клеммников__из_таблицы_входов_шкафа", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вставка клеммников аналоговых входов.
        /// </summary>
        internal static string AnalogInputTerminalsView_InsertTerminalAnalogInputs {
            get {
                return ResourceManager.GetString("AnalogInputTerminalsView_InsertTerminalAnalogInputs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление клеммников аналоговых входов.
        /// </summary>
        internal static string AnalogInputTerminalsView_RemoveTerminalAnalogInputs {
            get {
                return ResourceManager.GetString("AnalogInputTerminalsView_RemoveTerminalAnalogInputs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Редактирование.
        /// </summary>
        internal static string AnalogValuesModeEditing {
            get {
                return ResourceManager.GetString("AnalogValuesModeEditing", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Защиты.
        /// </summary>
        internal static string ARMProtectsForm_ARMProtectsForm_Защиты {
            get {
                return ResourceManager.GetString("ARMProtectsForm_ARMProtectsForm_Защиты", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Наименование.
        /// </summary>
        internal static string ARMProtectsView2_ARMProtectsView2_Название {
            get {
                return ResourceManager.GetString("ARMProtectsView2_ARMProtectsView2_Название", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Введенное значение не распознано..
        /// </summary>
        internal static string ARMProtectsView2_dtGrdVwProtectSettings_CellValidating_Value_Is_InCorrect {
            get {
                return ResourceManager.GetString("ARMProtectsView2_dtGrdVwProtectSettings_CellValidating_Value_Is_InCorrect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Введенное значение выходит за пределы допустимых значений. Пожалуйста, введите правильные данные..
        /// </summary>
        internal static string ARMProtectsView2_dtGrdVwProtectSettings_CellValidating_Value_Is_Out_Of_Range {
            get {
                return ResourceManager.GetString("ARMProtectsView2_dtGrdVwProtectSettings_CellValidating_Value_Is_Out_Of_Range", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неправильный формат данных! Пожалуйста, введите правильные данные..
        /// </summary>
        internal static string ARMProtectsView2_dtGrdVwProtectSettings_CellValidating_Неправильный_формат_данных__Пожалуйста__введите_правильные_данные_ {
            get {
                return ResourceManager.GetString("ARMProtectsView2_dtGrdVwProtectSettings_CellValidating_Неправильный_формат_данных__П" +
                        "ожалуйста__введите_правильные_данные_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Редактирование уставок.
        /// </summary>
        internal static string ARMProtectsView2_dtGrdVwProtectSettings_CellValidating_Редактирование_уставок {
            get {
                return ResourceManager.GetString("ARMProtectsView2_dtGrdVwProtectSettings_CellValidating_Редактирование_уставок", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Введенное значение на может быть обработано.
        /// </summary>
        internal static string ARMProtectsView2_MinimumMaximum_Value_Or_Range_IsIncorrect {
            get {
                return ResourceManager.GetString("ARMProtectsView2_MinimumMaximum_Value_Or_Range_IsIncorrect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вектора.
        /// </summary>
        internal static string ARMVectorsForm_ARMVectorsForm_Вектора {
            get {
                return ResourceManager.GetString("ARMVectorsForm_ARMVectorsForm_Вектора", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0} Повторите ввод..
        /// </summary>
        internal static string ARMVectorsForm_dtGrdVectors_CellValidating__Повторите_ввод_ {
            get {
                return ResourceManager.GetString("ARMVectorsForm_dtGrdVectors_CellValidating__Повторите_ввод_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значение {0} должно быть в диапазоне {1}-{2}.
        /// </summary>
        internal static string ARMVectorsForm_dtGrdVectors_CellValidating_ValueMustBeInRange {
            get {
                return ResourceManager.GetString("ARMVectorsForm_dtGrdVectors_CellValidating_ValueMustBeInRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Введено неверное значение: &quot;{0}&quot;, введено не число .
        /// </summary>
        internal static string ARMVectorsForm_dtGrdVectors_CellValidating_Введено_неверное_значение__введено_не_число_ {
            get {
                return ResourceManager.GetString("ARMVectorsForm_dtGrdVectors_CellValidating_Введено_неверное_значение__введено_не_чис" +
                        "ло_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Введено неверное значение: &quot;{0}&quot;, введено отрицательное число.
        /// </summary>
        internal static string ARMVectorsForm_dtGrdVectors_CellValidating_Введено_неверное_значение__введено_отрицательное_число_ {
            get {
                return ResourceManager.GetString("ARMVectorsForm_dtGrdVectors_CellValidating_Введено_неверное_значение__введено_отриц" +
                        "ательное_число_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0} . Повторите ввод..
        /// </summary>
        internal static string ARMVectorsForm2_dtGrdVectors_CellValidating__Повторите_ввод_ {
            get {
                return ResourceManager.GetString("ARMVectorsForm2_dtGrdVectors_CellValidating__Повторите_ввод_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Введено неверное значение: &quot;{0}&quot;, введено не число.
        /// </summary>
        internal static string ARMVectorsForm2_dtGrdVectors_CellValidating_Введено_неверное_значение__введено_не_число_ {
            get {
                return ResourceManager.GetString("ARMVectorsForm2_dtGrdVectors_CellValidating_Введено_неверное_значение__введено_не_чис" +
                        "ло_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Введено неверное значение: &quot;{0}&quot;, введено отрицательное число.
        /// </summary>
        internal static string ARMVectorsForm2_dtGrdVectors_CellValidating_Введено_неверное_значение__введено_отрицательное_число_ {
            get {
                return ResourceManager.GetString("ARMVectorsForm2_dtGrdVectors_CellValidating_Введено_неверное_значение__введено_отриц" +
                        "ательное_число_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Введено неверное значение: &quot;{0}&quot;, введото за пределы диапазона [-1.0,1.0].
        /// </summary>
        internal static string ARMVectorsForm2_dtGrdVectors_CellValidating_Введено_неверное_значение__выход_из_диапазона___1_0__1_0__ {
            get {
                return ResourceManager.GetString("ARMVectorsForm2_dtGrdVectors_CellValidating_Введено_неверное_значение__выход_из_диапа" +
                        "зона___1_0__1_0__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Введено неверное значение: &quot;{0}&quot;, номинал должен быть не меньше 0.05 и не больше 40 номинала датчика ({0} / {1}).
        /// </summary>
        internal static string ARMVectorsForm2_dtGrdVectors_CellValidating_Введено_неверное_значение_номинал_должен_быть_не_меньше_0_05_и_не_больше_40_номинала_датчика__0___1___ {
            get {
                return ResourceManager.GetString("ARMVectorsForm2_dtGrdVectors_CellValidating_Введено_неверное_значение_номинал_должен" +
                        "_быть_не_меньше_0_05_и_не_больше_40_номинала_датчика__0___1___", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap arrowGreen {
            get {
                object obj = ResourceManager.GetObject("arrowGreen", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap arrowGreen1 {
            get {
                object obj = ResourceManager.GetObject("arrowGreen1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap arrowGreen11 {
            get {
                object obj = ResourceManager.GetObject("arrowGreen11", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap arrowRed {
            get {
                object obj = ResourceManager.GetObject("arrowRed", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сброс АСУ разрешен.
        /// </summary>
        internal static string ASUResetAllowed {
            get {
                return ResourceManager.GetString("ASUResetAllowed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Регистрация в АСУ.
        /// </summary>
        internal static string AsuSettingsView2_AsuSettingsView2_Регистрация_в_АСУ {
            get {
                return ResourceManager.GetString("AsuSettingsView2_AsuSettingsView2_Регистрация_в_АСУ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на а.
        /// </summary>
        internal static string AsuSettingsView2_dtGrdVwSignalsForAsu_MatrixCellContentPainting_а {
            get {
                return ResourceManager.GetString("AsuSettingsView2_dtGrdVwSignalsForAsu_MatrixCellContentPainting_а", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на п.
        /// </summary>
        internal static string AsuSettingsView2_dtGrdVwSignalsForAsu_MatrixCellContentPainting_п {
            get {
                return ResourceManager.GetString("AsuSettingsView2_dtGrdVwSignalsForAsu_MatrixCellContentPainting_п", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap BaseChain {
            get {
                object obj = ResourceManager.GetObject("BaseChain", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap BaseChainEng {
            get {
                object obj = ResourceManager.GetObject("BaseChainEng", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap BaseLinearChain {
            get {
                object obj = ResourceManager.GetObject("BaseLinearChain", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap BaseLinearChainEng {
            get {
                object obj = ResourceManager.GetObject("BaseLinearChainEng", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Adding a bay.
        /// </summary>
        internal static string BayCommands_BaysCreateCommand_Adding_a_bay {
            get {
                return ResourceManager.GetString("BayCommands_BaysCreateCommand_Adding_a_bay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Remove Bay.
        /// </summary>
        internal static string BayCommands_DeleteBayCommand_Remove_Bay {
            get {
                return ResourceManager.GetString("BayCommands_DeleteBayCommand_Remove_Bay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Change of the name of the bay.
        /// </summary>
        internal static string BayItemViewModel_Description_Change_of_the_name_of_the_bay {
            get {
                return ResourceManager.GetString("BayItemViewModel_Description_Change_of_the_name_of_the_bay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Changing a logical device instance.
        /// </summary>
        internal static string BayItemViewModel_LdInst_Changing_a_logical_device_instance {
            get {
                return ResourceManager.GetString("BayItemViewModel_LdInst_Changing_a_logical_device_instance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Changing the name of a logical device.
        /// </summary>
        internal static string BayItemViewModel_LdName_Changing_the_name_of_a_logical_device {
            get {
                return ResourceManager.GetString("BayItemViewModel_LdName_Changing_the_name_of_a_logical_device", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Move Bay.
        /// </summary>
        internal static string BaysCommands_UpBayCommand_Move_Bay {
            get {
                return ResourceManager.GetString("BaysCommands_UpBayCommand_Move_Bay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Change control mode (Local).
        /// </summary>
        internal static string BayViewModel_SelectSignal_Change_control_mode_Local {
            get {
                return ResourceManager.GetString("BayViewModel_SelectSignal_Change_control_mode_Local", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The bay instance of the logical device must be greater than 0.
        ///and less than or equal to 9 ({0} / {1}).
        /// </summary>
        internal static string BayViewModel_ValidateLdInst_ErrorMsg {
            get {
                return ResourceManager.GetString("BayViewModel_ValidateLdInst_ErrorMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на The logical device name of the bay must consist of alpha-numeric characters and underscore. Digits are prohibited as the first character ({0} / {1}).
        /// </summary>
        internal static string BayViewModel_ValidateLdName_ErrorMsg {
            get {
                return ResourceManager.GetString("BayViewModel_ValidateLdName_ErrorMsg", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Блок уже добавлен в кассету..
        /// </summary>
        internal static string BlockAlreadyAdded {
            get {
                return ResourceManager.GetString("BlockAlreadyAdded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неверный индекс бита блока!.
        /// </summary>
        internal static string BlockBitNamesEditorForm_Execute_Неверный_индекс_бита_блока_ {
            get {
                return ResourceManager.GetString("BlockBitNamesEditorForm_Execute_Неверный_индекс_бита_блока_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запрещено изменять адрес блока седьмой версией шкафа..
        /// </summary>
        internal static string BlockEditingError {
            get {
                return ResourceManager.GetString("BlockEditingError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Запрещено устанавливать сетевой интерфейс в данном блоке!.
        /// </summary>
        internal static string BlockNetworkInterfaces {
            get {
                return ResourceManager.GetString("BlockNetworkInterfaces", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Перетащите сюда блоки, разделенные клавишей &lt;Ctrl&gt;..
        /// </summary>
        internal static string BlockSelectError {
            get {
                return ResourceManager.GetString("BlockSelectError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ГБ-генератор.
        /// </summary>
        internal static string BlocksForm_AddBlock_CZG_generator {
            get {
                return ResourceManager.GetString("BlocksForm_AddBlock_CZG_generator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавление блока &quot;{0}&quot;.
        /// </summary>
        internal static string BlocksForm_AddBlock_Добавление_блока__0_ {
            get {
                return ResourceManager.GetString("BlocksForm_AddBlock_Добавление_блока__0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка добавления блока. Количество блоков данного типа достигло максимума..
        /// </summary>
        internal static string BlocksForm_AddBlock_Ошибка_добавления_блока__Количество_блоков_данного_типа_достигло_максимума_ {
            get {
                return ResourceManager.GetString("BlocksForm_AddBlock_Ошибка_добавления_блока__Количество_блоков_данного_типа_достигло_" +
                        "максимума_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Адрес.
        /// </summary>
        internal static string BlocksForm_BlocksForm_Адрес {
            get {
                return ResourceManager.GetString("BlocksForm_BlocksForm_Адрес", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Библ. блок.
        /// </summary>
        internal static string BlocksForm_BlocksForm_Библ__блок {
            get {
                return ResourceManager.GetString("BlocksForm_BlocksForm_Библ__блок", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Наименование.
        /// </summary>
        internal static string BlocksForm_BlocksForm_Наименование {
            get {
                return ResourceManager.GetString("BlocksForm_BlocksForm_Наименование", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Номер блока ПрЦ.
        /// </summary>
        internal static string BlocksForm_BlocksForm_Номер_блока_ПрЦ {
            get {
                return ResourceManager.GetString("BlocksForm_BlocksForm_Номер_блока_ПрЦ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Позиция в кассете.
        /// </summary>
        internal static string BlocksForm_BlocksForm_Позиция_в_кассете {
            get {
                return ResourceManager.GetString("BlocksForm_BlocksForm_Позиция_в_кассете", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение адреса блока.
        /// </summary>
        internal static string BlocksForm_ChangeCurrentBlockAddress_Изменение_адреса_блока {
            get {
                return ResourceManager.GetString("BlocksForm_ChangeCurrentBlockAddress_Изменение_адреса_блока", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не найден свободный адрес .
        /// </summary>
        internal static string BlocksForm_ChangeCurrentBlockAddress_Не_найден_свободный_адрес_ {
            get {
                return ResourceManager.GetString("BlocksForm_ChangeCurrentBlockAddress_Не_найден_свободный_адрес_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Переименование цепи &quot;{0}&quot; блока &quot;{1}&quot;.
        /// </summary>
        internal static string BlocksForm_ChangeCurrentBlockCircuitName_Переименование_цепи__0__блока {
            get {
                return ResourceManager.GetString("BlocksForm_ChangeCurrentBlockCircuitName_Переименование_цепи__0__блока", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение состояния реле цепи &quot;{0}&quot; блока &quot;{1}&quot;.
        /// </summary>
        internal static string BlocksForm_ChangeCurrentBlockCircuitRelay_Изменение_состояния_реле_цепи__0__блока {
            get {
                return ResourceManager.GetString("BlocksForm_ChangeCurrentBlockCircuitRelay_Изменение_состояния_реле_цепи__0__блока", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Переименование блока &quot;{0}&quot;.
        /// </summary>
        internal static string BlocksForm_ChangeCurrentBlockName_Переименование_блока {
            get {
                return ResourceManager.GetString("BlocksForm_ChangeCurrentBlockName_Переименование_блока", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение позиции в кассете блока &quot;{0}&quot;.
        /// </summary>
        internal static string BlocksForm_ChangeCurrentBlockPositionInCassette_Изменение_позиции_в_кассете_блока {
            get {
                return ResourceManager.GetString("BlocksForm_ChangeCurrentBlockPositionInCassette_Изменение_позиции_в_кассете_блока", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение у блока &quot;{0}&quot; &quot;{1}&quot; номера блока приёмных цепей с &quot;{2}&quot; на &quot;{3}&quot;.
        /// </summary>
        internal static string BlocksForm_ChangeCurrentBlockReceptBlockNumber_Изменение_у_блока__0___1___номера_блока_приёмных_цепей__с__2__на__3_ {
            get {
                return ResourceManager.GetString("BlocksForm_ChangeCurrentBlockReceptBlockNumber_Изменение_у_блока__0___1___номера_бл" +
                        "ока_приёмных_цепей__с__2__на__3_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Неверно введена позиция блока в кассете! Введите целое неотрицательное число..
        /// </summary>
        internal static string BlocksForm_dataGrdVwBlockGeneralParameters_CellValidating_Неверно_введена_позиция_блока_в_кассете__Введите_целое_неотрицательное_число_ {
            get {
                return ResourceManager.GetString("BlocksForm_dataGrdVwBlockGeneralParameters_CellValidating_Неверно_введена_позиция_бло" +
                        "ка_в_кассете__Введите_целое_неотрицательное_число_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пустая строка не допустима в качестве имени блока! Повторите ввод названия блока..
        /// </summary>
        internal static string BlocksForm_dataGrdVwBlockGeneralParameters_CellValidating_Пустая_строка_не_допустима_в_качестве_имени_блока__Повторите_ввод_названия_блока_ {
            get {
                return ResourceManager.GetString("BlocksForm_dataGrdVwBlockGeneralParameters_CellValidating_Пустая_строка_не_допустима_" +
                        "в_качестве_имени_блока__Повторите_ввод_названия_блока_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Редактор блоков.
        /// </summary>
        internal static string BlocksForm_dataGrdVwBlockGeneralParameters_CellValidating_Редактор_блоков {
            get {
                return ResourceManager.GetString("BlocksForm_dataGrdVwBlockGeneralParameters_CellValidating_Редактор_блоков", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление блоков &quot;{0}&quot;.
        /// </summary>
        internal static string BlocksForm_RemoveSelectedBlocks_Удаление_блоков__0_ {
            get {
                return ResourceManager.GetString("BlocksForm_RemoveSelectedBlocks_Удаление_блоков__0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сброс всех реле блока &quot;{0}&quot; &quot;{1}&quot;.
        /// </summary>
        internal static string BlocksForm_ResetAllCircuitsRelayOfCurrentBlock_Сброс_всех_реле_блока__0___1__ {
            get {
                return ResourceManager.GetString("BlocksForm_ResetAllCircuitsRelayOfCurrentBlock_Сброс_всех_реле_блока__0___1__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Установка всех реле блока &quot;{0}&quot; &quot;{1}&quot;.
        /// </summary>
        internal static string BlocksForm_SetAllCircuitsRelayOfCurrentBlock_Установка_всех_реле_блока__0___1__ {
            get {
                return ResourceManager.GetString("BlocksForm_SetAllCircuitsRelayOfCurrentBlock_Установка_всех_реле_блока__0___1__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавление блока.
        /// </summary>
        internal static string BlocksView2_AddBlock_Добавление_блока {
            get {
                return ResourceManager.GetString("BlocksView2_AddBlock_Добавление_блока", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Блок ПУ1560.
        /// </summary>
        internal static string BlocksView2_AddBlock_ПУ1560 {
            get {
                return ResourceManager.GetString("BlocksView2_AddBlock_ПУ1560", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Блок управления может быть добавлен только в комбинации с ЦПУ!.
        /// </summary>
        internal static string BlocksView2_BlocksView2_DragDrop_ControlBlockCanBeAddedWithCpuBlock {
            get {
                return ResourceManager.GetString("BlocksView2_BlocksView2_DragDrop_ControlBlockCanBeAddedWithCpuBlock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Блок индикации должен быть удален после добавления блока любого типа!.
        /// </summary>
        internal static string BlocksView2_BlocksView2_DragDrop_IndicationBlockMustBeRemoved {
            get {
                return ResourceManager.GetString("BlocksView2_BlocksView2_DragDrop_IndicationBlockMustBeRemoved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Блок питания может быть добавлен только в комбинации с блоком ДВВ!.
        /// </summary>
        internal static string BlocksView2_BlocksView2_DragDrop_PowerBlockCanBeAddedWithDigitalBlock {
            get {
                return ResourceManager.GetString("BlocksView2_BlocksView2_DragDrop_PowerBlockCanBeAddedWithDigitalBlock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Блок синхронизации времени должен быть удален после добавления блока любого типа!.
        /// </summary>
        internal static string BlocksView2_BlocksView2_DragDrop_SvBlockMustBeRemoved {
            get {
                return ResourceManager.GetString("BlocksView2_BlocksView2_DragDrop_SvBlockMustBeRemoved", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Перед добавлением данного блока необходимо удалить блок питания и управления!.
        /// </summary>
        internal static string BlocksView2_BlocksView2_DragDrop_Перед_добавлением_данного_блока_необходимо_удалить_блок_питания_и_управления {
            get {
                return ResourceManager.GetString("BlocksView2_BlocksView2_DragDrop_Перед_добавлением_данного_блока_необходимо_удалить_б" +
                        "лок_питания_и_управления", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Перед добавлением данного блока необходимо удалить блок синхронизации времени!.
        /// </summary>
        internal static string BlocksView2_BlocksView2_DragDrop_Перед_добавлением_данного_блока_необходимо_удалить_блок_синхронизации_времени {
            get {
                return ResourceManager.GetString("BlocksView2_BlocksView2_DragDrop_Перед_добавлением_данного_блока_необходимо_удалить_б" +
                        "лок_синхронизации_времени", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Адрес блока.
        /// </summary>
        internal static string BlocksView2_BlocksView2_Адрес_блока_на_шине {
            get {
                return ResourceManager.GetString("BlocksView2_BlocksView2_Адрес_блока_на_шине", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Библ. блок.
        /// </summary>
        internal static string BlocksView2_BlocksView2_Библ__блок {
            get {
                return ResourceManager.GetString("BlocksView2_BlocksView2_Библ__блок", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Кассета.
        /// </summary>
        internal static string BlocksView2_BlocksView2_Кассета {
            get {
                return ResourceManager.GetString("BlocksView2_BlocksView2_Кассета", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Наименование.
        /// </summary>
        internal static string BlocksView2_BlocksView2_Наименование {
            get {
                return ResourceManager.GetString("BlocksView2_BlocksView2_Наименование", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Проверка блока.
        /// </summary>
        internal static string BlocksView2_BlocksView2_Проверка_блока {
            get {
                return ResourceManager.GetString("BlocksView2_BlocksView2_Проверка_блока", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Change of discrete input actuation waiting time.
        /// </summary>
        internal static string BlocksView2_Change_of_discrete_input_actuation_waiting_time {
            get {
                return ResourceManager.GetString("BlocksView2_Change_of_discrete_input_actuation_waiting_time", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение кассеты блока.
        /// </summary>
        internal static string BlocksView2_ChangeBlockCassette_Изменение_кассеты_блока {
            get {
                return ResourceManager.GetString("BlocksView2_ChangeBlockCassette_Изменение_кассеты_блока", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение кассеты блока &quot;{0}&quot;.
        /// </summary>
        internal static string BlocksView2_ChangeBlockCassette_Изменение_кассеты_блока__0_ {
            get {
                return ResourceManager.GetString("BlocksView2_ChangeBlockCassette_Изменение_кассеты_блока__0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка при изменении кассеты - в кассете нет свободных адресов..
        /// </summary>
        internal static string BlocksView2_ChangeBlockCassette_Ошибка_при_изменении_кассеты__в_кассете_нет_свободных_адресов_ {
            get {
                return ResourceManager.GetString("BlocksView2_ChangeBlockCassette_Ошибка_при_изменении_кассеты__в_кассете_нет_свободны" +
                        "х_адресов_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение адреса блока &quot;{0}&quot; на &quot;{1}&quot;.
        /// </summary>
        internal static string BlocksView2_ChangeCurrentBlockAddress_Изменение_адреса_блока__0__на__1_ {
            get {
                return ResourceManager.GetString("BlocksView2_ChangeCurrentBlockAddress_Изменение_адреса_блока__0__на__1_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение имени бита &quot;№ {0}&quot; блока &quot;{1}&quot; на &quot;{2}&quot;.
        /// </summary>
        internal static string BlocksView2_ChangeCurrentBlockBitName_Изменение_имени_бита___0__блока__1__на__2_ {
            get {
                return ResourceManager.GetString("BlocksView2_ChangeCurrentBlockBitName_Изменение_имени_бита___0__блока__1__на__2_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение реле бита &quot;№ {0}&quot; блока &quot;{1}&quot;.
        /// </summary>
        internal static string BlocksView2_ChangeCurrentBlockBitRelay_Изменение_реле_бита___0__блока__1_ {
            get {
                return ResourceManager.GetString("BlocksView2_ChangeCurrentBlockBitRelay_Изменение_реле_бита___0__блока__1_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение Флага проверки блока &quot;{0}&quot; на &quot;{1}&quot;.
        /// </summary>
        internal static string BlocksView2_ChangeCurrentBlockCheckEnabled_Изменение_Флага_проверки_блока__0__на__1_ {
            get {
                return ResourceManager.GetString("BlocksView2_ChangeCurrentBlockCheckEnabled_Изменение_Флага_проверки_блока__0__на__1_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение имени блока &quot;{0}&quot; на &quot;{1}&quot;.
        /// </summary>
        internal static string BlocksView2_ChangeCurrentBlockName_Изменение_имени_блока__0__на__1_ {
            get {
                return ResourceManager.GetString("BlocksView2_ChangeCurrentBlockName_Изменение_имени_блока__0__на__1_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение библиотечного блока .
        /// </summary>
        internal static string BlocksView2_ChangeLzgBlock_Изменение_библиотечного_блока_ {
            get {
                return ResourceManager.GetString("BlocksView2_ChangeLzgBlock_Изменение_библиотечного_блока_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение импульсной выдержки приёмных цепей.
        /// </summary>
        internal static string BlocksView2_ChangeReceptCircuitImpulse {
            get {
                return ResourceManager.GetString("BlocksView2_ChangeReceptCircuitImpulse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение возвр. DT приёмных цепей.
        /// </summary>
        internal static string BlocksView2_ChangeReceptCircuitReturnDt_Изменение_возвр_DT_приёмных_цепей_ {
            get {
                return ResourceManager.GetString("BlocksView2_ChangeReceptCircuitReturnDt_Изменение_возвр_DT_приёмных_цепей_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение сраб. DT приёмных цепей.
        /// </summary>
        internal static string BlocksView2_ChangeReceptCircuitsWorkDt_Изменение_сраб_DT_приёмных_цепей_ {
            get {
                return ResourceManager.GetString("BlocksView2_ChangeReceptCircuitsWorkDt_Изменение_сраб_DT_приёмных_цепей_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение принадлежности выходной цепи.
        /// </summary>
        internal static string BlocksView2_ChangeRelayCircuitBelonging_Изменение_принадлежности_выходной_цепи {
            get {
                return ResourceManager.GetString("BlocksView2_ChangeRelayCircuitBelonging_Изменение_принадлежности_выходной_цепи", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение возвр. DT реле.
        /// </summary>
        internal static string BlocksView2_ChangeRelayCircuitReturnDt_Изменение_возвр_DT_реле_ {
            get {
                return ResourceManager.GetString("BlocksView2_ChangeRelayCircuitReturnDt_Изменение_возвр_DT_реле_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Changing module parameters .
        /// </summary>
        internal static string BlocksView2_Changing_module_parameters {
            get {
                return ResourceManager.GetString("BlocksView2_Changing_module_parameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Changing the digital input preset.
        /// </summary>
        internal static string BlocksView2_Changing_the_digital_input_preset {
            get {
                return ResourceManager.GetString("BlocksView2_Changing_the_digital_input_preset", resourceCulture);
            }
        }
    }
}
