namespace Melrevio.CZGForms.Properties {
    internal partial class Resources {
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Введено отрицательное значение. Введите неотрицательное число..
        /// </summary>
        internal static string CZGOscillographyForm_dtGrdVwOscillASUParameters_CellValidating_Введено_отрицательное_значение__Введите_неотрицательное_число_ {
            get {
                return ResourceManager.GetString("CZGOscillographyForm_dtGrdVwOscillASUParameters_CellValidating_Введено_отрицательное_значение__Введите_неотрицательное_число_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Превышено максимальное значение времени осциллографирования. Введите верное значение..
        /// </summary>
        internal static string CZGOscillographyForm_dtGrdVwOscillASUParameters_CellValidating_Превышено_максимальное_значение_времени_осциллографирования__Введите_верное_значение_ {
            get {
                return ResourceManager.GetString("CZGOscillographyForm_dtGrdVwOscillASUParameters_CellValidating_Превышено_максимальное" +
                        "_значение_времени_осциллографирования__Введите_верное_значение_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ---нет---.
        /// </summary>
        internal static string CZGOscillographyForm_GetIMOSTitle__нет_ {
            get {
                return ResourceManager.GetString("CZGOscillographyForm_GetIMOSTitle__нет_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Осциллографирование.
        /// </summary>
        internal static string CZGOscillographyForm_OscillographyColumnCaption_Осциллографирование {
            get {
                return ResourceManager.GetString("CZGOscillographyForm_OscillographyColumnCaption_Осциллографирование", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пуск осциллографа.
        /// </summary>
        internal static string CZGOscillographyForm_OscillographyStartColumnCaption_Пуск_осциллографа {
            get {
                return ResourceManager.GetString("CZGOscillographyForm_OscillographyStartColumnCaption_Пуск_осциллографа", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Регистрирование.
        /// </summary>
        internal static string CZGOscillographyForm_RegistratorColumnCaption_Регистрирование {
            get {
                return ResourceManager.GetString("CZGOscillographyForm_RegistratorColumnCaption_Регистрирование", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Разрешение регистра-.
        /// </summary>
        internal static string CZGOscillographyForm_RegistratorEnableColumnCaption_Разрешение_регистр_ {
            get {
                return ResourceManager.GetString("CZGOscillographyForm_RegistratorEnableColumnCaption_Разрешение_регистр_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавление защиты &quot;{0}&quot;.
        /// </summary>
        internal static string CZGProtectsForm_AddProtect_Добавление_защиты__0_ {
            get {
                return ResourceManager.GetString("CZGProtectsForm_AddProtect_Добавление_защиты__0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка добавления защиты! Защита требует создания защитных векторов, а для них не хватает памяти..
        /// </summary>
        internal static string CZGProtectsForm_AddProtect_Ошибка_добавления_защиты__защита_требует_создания_защитных_векторов__а_для_них_не_хватает_памяти_ {
            get {
                return ResourceManager.GetString("CZGProtectsForm_AddProtect_Ошибка_добавления_защиты__защита_требует_создания_защитных" +
                        "_векторов__а_для_них_не_хватает_памяти_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавление реагирующего органа &quot;{0}&quot;.
        /// </summary>
        internal static string CZGProtectsForm_AddReactingBody_Добавление_реагирующего_органа__0_ {
            get {
                return ResourceManager.GetString("CZGProtectsForm_AddReactingBody_Добавление_реагирующего_органа__0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение библиотечной защиты у защиты &quot;{0}&quot;.
        /// </summary>
        internal static string CZGProtectsForm_ChangeCurrentProtectLibProtect_Изменение_библиотечной_защиты_у_защиты__0_ {
            get {
                return ResourceManager.GetString("CZGProtectsForm_ChangeCurrentProtectLibProtect_Изменение_библиотечной_защиты_у_защиты__0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение привязки {0}-го измерения защиты &quot;{1}&quot;.
        /// </summary>
        internal static string CZGProtectsForm_ChangeCurrentProtectMeasuringBinding_Изменение_привязки__0__го_измерения_защиты__1_ {
            get {
                return ResourceManager.GetString("CZGProtectsForm_ChangeCurrentProtectMeasuringBinding_Изменение_привязки__0__го_измерени" +
                        "я_защиты__1_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение видимости в LCD {0}-го измерения защиты &quot;{1}&quot;.
        /// </summary>
        internal static string CZGProtectsForm_ChangeCurrentProtectMeasuringLCDVisible_Изменение_видимости_в_LCD__0__го_измерения_защиты__1_ {
            get {
                return ResourceManager.GetString("CZGProtectsForm_ChangeCurrentProtectMeasuringLCDVisible_Изменение_видимости_в_LCD__0__г" +
                        "о_измерения_защиты__1_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение имени защиты &quot;{0}&quot; на &quot;{1}&quot;.
        /// </summary>
        internal static string CZGProtectsForm_ChangeCurrentProtectName_Изменение_имени_защиты__0__на__1_ {
            get {
                return ResourceManager.GetString("CZGProtectsForm_ChangeCurrentProtectName_Изменение_имени_защиты__0__на__1_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение возможности вывода защиты &quot;{0}&quot;.
        /// </summary>
        internal static string CZGProtectsForm_ChangeCurrentProtectOffEnable_Изменение_возможности_вывода_защиты__0_ {
            get {
                return ResourceManager.GetString("CZGProtectsForm_ChangeCurrentProtectOffEnable_Изменение_возможности_вывода_защиты__0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение изменение приёмной цепи вывода защиты &quot;{0}&quot;.
        /// </summary>
        internal static string CZGProtectsForm_ChangeCurrentProtectOffReceptCircuit_Изменение_изменение_приёмной_цепи_вывода_защиты__0_ {
            get {
                return ResourceManager.GetString("CZGProtectsForm_ChangeCurrentProtectOffReceptCircuit_Изменение_изменение_приёмной_цепи_" +
                        "вывода_защиты__0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение действия сигнала вывода защиты &quot;{0}&quot;.
        /// </summary>
        internal static string CZGProtectsForm_ChangeCurrentProtectOffSignalType_Изменение_действия_сигнала_вывода_защиты__0_ {
            get {
                return ResourceManager.GetString("CZGProtectsForm_ChangeCurrentProtectOffSignalType_Изменение_действия_сигнала_вывода_защит" +
                        "ы__0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение светодиода индикации ввода-вывода защиты &quot;{0}&quot;.
        /// </summary>
        internal static string CZGProtectsForm_ChangeCurrentProtectOnOffIndicationVD_Изменение_светодиода_индикации_ввода_вывода_защиты__0_ {
            get {
                return ResourceManager.GetString("CZGProtectsForm_ChangeCurrentProtectOnOffIndicationVD_Изменение_светодиода_индикации_вво" +
                        "да_вывода_защиты__0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение состояния ввода-вывода защиты &quot;{0}&quot;.
        /// </summary>
        internal static string CZGProtectsForm_ChangeCurrentProtectOnOffState_Изменение_состояния_ввода_вывода_защиты__0_ {
            get {
                return ResourceManager.GetString("CZGProtectsForm_ChangeCurrentProtectOnOffState_Изменение_состояния_ввода_вывода_защиты_" +
                        "_0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение использования {0}-го выхода защиты &quot;{1}&quot;.
        /// </summary>
        internal static string CZGProtectsForm_ChangeCurrentProtectOutputUsing_Изменение_использования__0__го_выхода_защиты__1_ {
            get {
                return ResourceManager.GetString("CZGProtectsForm_ChangeCurrentProtectOutputUsing_Изменение_использования__0__го_выхода_защ" +
                        "иты__1_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение выборок защиты &quot;{0}&quot;.
        /// </summary>
        internal static string CZGProtectsForm_ChangeCurrentProtectSamples_Изменение_выборок_защиты__0_ {
            get {
                return ResourceManager.GetString("CZGProtectsForm_ChangeCurrentProtectSamples_Изменение_выборок_защиты__0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение пофазного отображения выходов реагирующего органа &quot;{0}&quot;.
        /// </summary>
        internal static string CZGProtectsForm_ChangeCurrentTROThreePhasesShowing_Изменение_пофазного_отображения_выходов_реагирующего_органа__0_ {
            get {
                return ResourceManager.GetString("CZGProtectsForm_ChangeCurrentTROThreePhasesShowing_Изменение_пофазного_отображения_выход" +
                        "ов_реагирующего_органа__0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение разрешения вывода защиты от ПрЦ.
        /// </summary>
        internal static string CZGProtectsForm_ChangeProtectDisableFromReceptCircuitAllowed_Изменение_разрешения_вывода_защиты_от_ПрЦ_ {
            get {
                return ResourceManager.GetString("CZGProtectsForm_ChangeProtectDisableFromReceptCircuitAllowed_Изменение_разрешения_вывода_" +
                        "защиты_от_ПрЦ_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ---нет---.
        /// </summary>
        internal static string CZGProtectsForm_CZGProtectsForm__нет_ {
            get {
                return ResourceManager.GetString("CZGProtectsForm_CZGProtectsForm__нет_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Библиотечная защита.
        /// </summary>
        internal static string CZGProtectsForm_CZGProtectsForm_Библиотечная_защита {
            get {
                return ResourceManager.GetString("CZGProtectsForm_CZGProtectsForm_Библиотечная_защита", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Блок индикации ввода-вывода.
        /// </summary>
        internal static string CZGProtectsForm_CZGProtectsForm_Блок_индикации_ввода_вывода {
            get {
                return ResourceManager.GetString("CZGProtectsForm_CZGProtectsForm_Блок_индикации_ввода_вывода", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Возможность вывода.
        /// </summary>
        internal static string CZGProtectsForm_CZGProtectsForm_Возможность_вывода {
            get {
                return ResourceManager.GetString("CZGProtectsForm_CZGProtectsForm_Возможность_вывода", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вывод защиты от ПрЦ разрешён.
        /// </summary>
        internal static string CZGProtectsForm_CZGProtectsForm_Вывод_защиты_от_ПрЦ_разрешён {
            get {
                return ResourceManager.GetString("CZGProtectsForm_CZGProtectsForm_Вывод_защиты_от_ПрЦ_разрешён", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Действие сигнала ввода защиты.
        /// </summary>
        internal static string CZGProtectsForm_CZGProtectsForm_Действие_сигнала_ввода_защиты {
            get {
                return ResourceManager.GetString("CZGProtectsForm_CZGProtectsForm_Действие_сигнала_ввода_защиты", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Действие сигнала вывода защиты.
        /// </summary>
        internal static string CZGProtectsForm_CZGProtectsForm_Действие_сигнала_вывода_защиты {
            get {
                return ResourceManager.GetString("CZGProtectsForm_CZGProtectsForm_Действие_сигнала_вывода_защиты", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Защита введена.
        /// </summary>
        internal static string CZGProtectsForm_CZGProtectsForm_Защита_введена {
            get {
                return ResourceManager.GetString("CZGProtectsForm_CZGProtectsForm_Защита_введена", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Инверсное.
        /// </summary>
        internal static string CZGProtectsForm_CZGProtectsForm_Инверсное {
            get {
                return ResourceManager.GetString("CZGProtectsForm_CZGProtectsForm_Инверсное", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Наименование.
        /// </summary>
        internal static string CZGProtectsForm_CZGProtectsForm_Наименование {
            get {
                return ResourceManager.GetString("CZGProtectsForm_CZGProtectsForm_Наименование", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пофазное отображение выходов в эмуляции логики.
        /// </summary>
        internal static string CZGProtectsForm_CZGProtectsForm_Пофазное_отображение_выходов_в_эмуляции_логики {
            get {
                return ResourceManager.GetString("CZGProtectsForm_CZGProtectsForm_Пофазное_отображение_выходов_в_эмуляции_логики", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Приемная цепь ввода защиты.
        /// </summary>
        internal static string CZGProtectsForm_CZGProtectsForm_Приемная_цепь_ввода_защиты {
            get {
                return ResourceManager.GetString("CZGProtectsForm_CZGProtectsForm_Приемная_цепь_ввода_защиты", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Приёмная цепь вывода защиты.
        /// </summary>
        internal static string CZGProtectsForm_CZGProtectsForm_Приёмная_цепь_вывода_защиты {
            get {
                return ResourceManager.GetString("CZGProtectsForm_CZGProtectsForm_Приёмная_цепь_вывода_защиты", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Протокольная защита.
        /// </summary>
        internal static string CZGProtectsForm_CZGProtectsForm_Протокольная_защита {
            get {
                return ResourceManager.GetString("CZGProtectsForm_CZGProtectsForm_Протокольная_защита", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Прямое.
        /// </summary>
        internal static string CZGProtectsForm_CZGProtectsForm_Прямое {
            get {
                return ResourceManager.GetString("CZGProtectsForm_CZGProtectsForm_Прямое", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Светодиод индикации ввода-вывода.
        /// </summary>
        internal static string CZGProtectsForm_CZGProtectsForm_Светодиод_индикации_ввода_вывода {
            get {
                return ResourceManager.GetString("CZGProtectsForm_CZGProtectsForm_Светодиод_индикации_ввода_вывода", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Перемещение вниз защит....
        /// </summary>
        internal static string CZGProtectsForm_MoveDownSelectedProtects_Перемещение_вниз_защит {
            get {
                return ResourceManager.GetString("CZGProtectsForm_MoveDownSelectedProtects_Перемещение_вниз_защит", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Перемещение вверх защит....
        /// </summary>
        internal static string CZGProtectsForm_MoveUpSelectedProtects_Перемещение_вверх_защит {
            get {
                return ResourceManager.GetString("CZGProtectsForm_MoveUpSelectedProtects_Перемещение_вверх_защит", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на CZG генератор: Удаление защиты.
        /// </summary>
        internal static string CZGProtectsForm_RemoveSelectedProtects_CZG_генератор__Удаление_защиты_ {
            get {
                return ResourceManager.GetString("CZGProtectsForm_RemoveSelectedProtects_CZG_генератор__Удаление_защиты_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка удаления защиты. Защита не м.б. удалена, т.к. используются её защитные вектора другими элементами конфигурации!.
        /// </summary>
        internal static string CZGProtectsForm_RemoveSelectedProtects_Ошибка_удаления_защиты__Защита_не_м_б__удалена__т_к__используются_её_защитные_вектора_другими_элементами_конфигурации_ {
            get {
                return ResourceManager.GetString("CZGProtectsForm_RemoveSelectedProtects_Ошибка_удаления_защиты__Защита_не_м_б__удалена__" +
                        "т_к__используются_её_защитные_вектора_другими_элементами_конфигурации_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление защит....
        /// </summary>
        internal static string CZGProtectsForm_RemoveSelectedProtects_Удаление_защит {
            get {
                return ResourceManager.GetString("CZGProtectsForm_RemoveSelectedProtects_Удаление_защит", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Нет индикации.
        /// </summary>
        internal static string CZGProtectsForm_UpdateProtectOffIndicationBlockList_Нет_индикации {
            get {
                return ResourceManager.GetString("CZGProtectsForm_UpdateProtectOffIndicationBlockList_Нет_индикации", resourceCulture);
            }
        }
        
        internal static string CzgProtocolIec104Command_AddServer {
            get {
                return ResourceManager.GetString("CzgProtocolIec104Command_AddServer", resourceCulture);
            }
        }
        
        internal static string CzgProtocolIec104Command_ChangeParams {
            get {
                return ResourceManager.GetString("CzgProtocolIec104Command_ChangeParams", resourceCulture);
            }
        }
        
        internal static string CzgProtocolIec104Command_RemoveServer {
            get {
                return ResourceManager.GetString("CzgProtocolIec104Command_RemoveServer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Простые (RO).
        /// </summary>
        internal static string CzgReactingBodiesListForChoiseForm_arrROTypeTitle_Простые__RO_ {
            get {
                return ResourceManager.GetString("CzgReactingBodiesListForChoiseForm_arrROTypeTitle_Простые__RO_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Простые частотно-независимые (RO/f).
        /// </summary>
        internal static string CzgReactingBodiesListForChoiseForm_arrROTypeTitle_Простые_частотно_независимые__RO_f__ {
            get {
                return ResourceManager.GetString("CzgReactingBodiesListForChoiseForm_arrROTypeTitle_Простые_частотно_независимые__RO_f__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Трёхфазные (TRO).
        /// </summary>
        internal static string CzgReactingBodiesListForChoiseForm_arrROTypeTitle_Трёхфазные__TRO_ {
            get {
                return ResourceManager.GetString("CzgReactingBodiesListForChoiseForm_arrROTypeTitle_Трёхфазные__TRO_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Трёхфазные частотно-независимые (TRO/f).
        /// </summary>
        internal static string CzgReactingBodiesListForChoiseForm_arrROTypeTitle_Трёхфазные_частотно_независимые__TRO_f__ {
            get {
                return ResourceManager.GetString("CzgReactingBodiesListForChoiseForm_arrROTypeTitle_Трёхфазные_частотно_независимые__TRO_f" +
                        "__", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Фильтровые (FRO).
        /// </summary>
        internal static string CzgReactingBodiesListForChoiseForm_arrROTypeTitle_Фильтровые__FRO_ {
            get {
                return ResourceManager.GetString("CzgReactingBodiesListForChoiseForm_arrROTypeTitle_Фильтровые__FRO_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение состояния активности приемной цепи.
        /// </summary>
        internal static string CZGReceptCircuitsForm_ChangeReceptCircuitActivated_Изменение_состояния_активности_приемной_цепи {
            get {
                return ResourceManager.GetString("CZGReceptCircuitsForm_ChangeReceptCircuitActivated_Изменение_состояния_активности_приемн" +
                        "ой_цепи", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение возможности вывода приемной цепи.
        /// </summary>
        internal static string CZGReceptCircuitsForm_ChangeReceptCircuitDeactivateEnable_Изменение_возможности_вывода_приемной_цепи {
            get {
                return ResourceManager.GetString("CZGReceptCircuitsForm_ChangeReceptCircuitDeactivateEnable_Изменение_возможности_вывода_п" +
                        "риемной_цепи", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение наименования приёмной цепи &quot;{0}&quot; на &quot;{1}&quot;.
        /// </summary>
        internal static string CZGReceptCircuitsForm_ChangeReceptCircuitName_Изменение_наименования_приёмной_цепи__0__на__1_ {
            get {
                return ResourceManager.GetString("CZGReceptCircuitsForm_ChangeReceptCircuitName_Изменение_наименования_приёмной_цепи__0__н" +
                        "а__1_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение входа шкафа приёмной цепи.
        /// </summary>
        internal static string CZGReceptCircuitsForm_ChangeReceptCircuitShkafDigitalInput_Изменение_входа_шкафа_приёмной_цепи {
            get {
                return ResourceManager.GetString("CZGReceptCircuitsForm_ChangeReceptCircuitShkafDigitalInput_Изменение_входа_шкафа_приёмной" +
                        "_цепи", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение переключателя шкафа.
        /// </summary>
        internal static string CZGReceptCircuitsForm_ChangeReceptCircuitShkafSwitch_Изменение_переключателя_шкафа {
            get {
                return ResourceManager.GetString("CZGReceptCircuitsForm_ChangeReceptCircuitShkafSwitch_Изменение_переключателя_шкафа", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение активного состояния переключателя шкафа.
        /// </summary>
        internal static string CZGReceptCircuitsForm_ChangeReceptCircuitShkafSwitchActiveState_Изменение_активного_состояния_переключателя_шкафа {
            get {
                return ResourceManager.GetString("CZGReceptCircuitsForm_ChangeReceptCircuitShkafSwitchActiveState_Изменение_активного_сост" +
                        "ояния_переключателя_шкафа", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение имени переключателя шкафа.
        /// </summary>
        internal static string CZGReceptCircuitsForm_ChangeReceptCircuitShkafSwitchName_Изменение_имени_переключателя_шкафа {
            get {
                return ResourceManager.GetString("CZGReceptCircuitsForm_ChangeReceptCircuitShkafSwitchName_Изменение_имени_переключателя_шк" +
                        "афа", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение выдержки времени приёмных цепей на срабатывание с &quot;{0}&quot; на &quot;{1}&quot;.
        /// </summary>
        internal static string CZGReceptCircuitsForm_ChangeReceptCircuitsWorkDt_Изменение_выдержки_времени_приёмных_цепей_на_срабатывание__с__0__на__1_ {
            get {
                return ResourceManager.GetString("CZGReceptCircuitsForm_ChangeReceptCircuitsWorkDt_Изменение_выдержки_времени_приёмных_це" +
                        "пей_на_срабатывание__с__0__на__1_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение значения приемной цепи &quot;{0}&quot; при выводе.
        /// </summary>
        internal static string CZGReceptCircuitsForm_ChangeReceptCircuitValueOnDeactivate_Изменение_значения_приемной_цепи__0__при_выводе {
            get {
                return ResourceManager.GetString("CZGReceptCircuitsForm_ChangeReceptCircuitValueOnDeactivate_Изменение_значения_приемной_ц" +
                        "епи__0__при_выводе", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение Сраб, DT приёмной цепи.
        /// </summary>
        internal static string CZGReceptCircuitsForm_ChangeReceptCircuitWorkDt_Изменение_Сраб_DT_приёмной_цепи_ {
            get {
                return ResourceManager.GetString("CZGReceptCircuitsForm_ChangeReceptCircuitWorkDt_Изменение_Сраб_DT_приёмной_цепи_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Перемещение блока приёмных цепей вниз....
        /// </summary>
        internal static string CZGReceptCircuitsForm_MoveReceptCircuitBlockDown_Перемещение_блока_приёмных_цепей_вниз_ {
            get {
                return ResourceManager.GetString("CZGReceptCircuitsForm_MoveReceptCircuitBlockDown_Перемещение_блока_приёмных_цепей_вниз_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Перемещение блока приёмных цепей вверх....
        /// </summary>
        internal static string CZGReceptCircuitsForm_MoveReceptCircuitBlockUp_Перемещение_блока_приёмных_цепей_вверх_ {
            get {
                return ResourceManager.GetString("CZGReceptCircuitsForm_MoveReceptCircuitBlockUp_Перемещение_блока_приёмных_цепей_вверх_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Аппаратные дискретные входы.
        /// </summary>
        internal static string CzgReceptCircuitsForm_UpdateReceptCircuitsList_Аппаратные_дискретные_входы {
            get {
                return ResourceManager.GetString("CzgReceptCircuitsForm_UpdateReceptCircuitsList_Аппаратные_дискретные_входы", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Цифровые дискретные входы.
        /// </summary>
        internal static string CzgReceptCircuitsForm_UpdateReceptCircuitsList_Цифровые_дискретные_входы {
            get {
                return ResourceManager.GetString("CzgReceptCircuitsForm_UpdateReceptCircuitsList_Цифровые_дискретные_входы", resourceCulture);
            }
        }
        
        internal static string CZGRegistratorForm_ChangeDisplayOfAllEvents {
            get {
                return ResourceManager.GetString("CZGRegistratorForm_ChangeDisplayOfAllEvents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение разрешения регистрирования всех событий.
        /// </summary>
        internal static string CZGRegistratorForm_ChangeRegistrationEnableOfAllEvents_Изменение_разрешения_регистрирования_всех_событий {
            get {
                return ResourceManager.GetString("CZGRegistratorForm_ChangeRegistrationEnableOfAllEvents_Изменение_разрешения_регистрирова" +
                        "ния_всех_событий", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение регистрирования
        ///всех событий.
        /// </summary>
        internal static string CZGRegistratorForm_ChangeRegistrationOfAllEvents_Изменение_регистрирования_всех_событий {
            get {
                return ResourceManager.GetString("CZGRegistratorForm_ChangeRegistrationOfAllEvents_Изменение_регистрирования_всех_событий", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение разрешения регистрирования события &quot;{0}&quot;.
        /// </summary>
        internal static string CZGRegistratorForm_ChangeRegistratorBit_Изменение_разрешения_регистрирования_события__0_ {
            get {
                return ResourceManager.GetString("CZGRegistratorForm_ChangeRegistratorBit_Изменение_разрешения_регистрирования_события__0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Изменение регистрирования события &quot;{0}&quot;.
        /// </summary>
        internal static string CZGRegistratorForm_ChangeRegistratorBit_Изменение_регистрирования_события__0_ {
            get {
                return ResourceManager.GetString("CZGRegistratorForm_ChangeRegistratorBit_Изменение_регистрирования_события__0_", resourceCulture);
            }
        }
        
        internal static string CZGRegistratorForm_ChangeRegistratorBitDisplay {
            get {
                return ResourceManager.GetString("CZGRegistratorForm_ChangeRegistratorBitDisplay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ВСЕ.
        /// </summary>
        internal static string CZGRegistratorForm_dtGrdVwRegistratorGroupEvents_CellPainting_ВСЕ {
            get {
                return ResourceManager.GetString("CZGRegistratorForm_dtGrdVwRegistratorGroupEvents_CellPainting_ВСЕ", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Регистрация.
        /// </summary>
        internal static string CZGRegistratorForm_RegistrationColumnCaption_Регистрация {
            get {
                return ResourceManager.GetString("CZGRegistratorForm_RegistrationColumnCaption_Регистрация", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Разрешение.
        /// </summary>
        internal static string CZGRegistratorForm_RegistrationEnableColumnCaption_Разрешение {
            get {
                return ResourceManager.GetString("CZGRegistratorForm_RegistrationEnableColumnCaption_Разрешение", resourceCulture);
            }
        }
        
        internal static string CZGRegistratorParams_ChangeRegistratorParam {
            get {
                return ResourceManager.GetString("CZGRegistratorParams_ChangeRegistratorParam", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на НЗ (нормально закрытый).
        /// </summary>
        internal static string CzgShkafOutputConnectorStateViewModel_Title_НЗ__нормально_закрытый_ {
            get {
                return ResourceManager.GetString("CzgShkafOutputConnectorStateViewModel_Title_НЗ__нормально_закрытый_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на НО (нормально открытый).
        /// </summary>
        internal static string CzgShkafOutputConnectorStateViewModel_Title_НО__нормально_открытый_ {
            get {
                return ResourceManager.GetString("CzgShkafOutputConnectorStateViewModel_Title_НО__нормально_открытый_", resourceCulture);
            }
        }
        
        internal static string CzgWaveFaultLocation_ChangeParamLine {
            get {
                return ResourceManager.GetString("CzgWaveFaultLocation_ChangeParamLine", resourceCulture);
            }
        }
        
        internal static string CzgWaveFaultLocation_ChangeParamLine_AddControlLine {
            get {
                return ResourceManager.GetString("CzgWaveFaultLocation_ChangeParamLine_AddControlLine", resourceCulture);
            }
        }
        
        internal static string CzgWaveFaultLocation_ChangeParamLine_RemoveControlLine {
            get {
                return ResourceManager.GetString("CzgWaveFaultLocation_ChangeParamLine_RemoveControlLine", resourceCulture);
            }
        }
        
        internal static string CzgWaveFaultLocation_ErrorArchiveFiles {
            get {
                return ResourceManager.GetString("CzgWaveFaultLocation_ErrorArchiveFiles", resourceCulture);
            }
        }
        
        internal static string CzgWithVerificationErrorsSaveDialog_CzgWithVerificationErrorsSaveDialog_Continue {
            get {
                return ResourceManager.GetString("CzgWithVerificationErrorsSaveDialog_CzgWithVerificationErrorsSaveDialog_Continue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Превышение диапазона: {0}.
        /// </summary>
        internal static string DataGridViewComboBoxObjectListCell_RemoveItem_Превышение_диапазона_ {
            get {
                return ResourceManager.GetString("DataGridViewComboBoxObjectListCell_RemoveItem_Превышение_диапазона_", resourceCulture);
            }
        }
        
        internal static string DataLoading {
            get {
                return ResourceManager.GetString("DataLoading", resourceCulture);
            }
        }
        
        internal static string DDTSensorsView_action_Adding_a_sensor {
            get {
                return ResourceManager.GetString("DDTSensorsView_action_Adding_a_sensor", resourceCulture);
            }
        }
        
        internal static string DDTSensorsView_action_Removing_a_sensor {
            get {
                return ResourceManager.GetString("DDTSensorsView_action_Removing_a_sensor", resourceCulture);
            }
        }
        
        internal static string DDTSensorsView_action_Removing_sensors {
            get {
                return ResourceManager.GetString("DDTSensorsView_action_Removing_sensors", resourceCulture);
            }
        }
        
        internal static string DDTSensorsView_CellValidating_The_address_is_already_in_use {
            get {
                return ResourceManager.GetString("DDTSensorsView_CellValidating_The_address_is_already_in_use", resourceCulture);
            }
        }
        
        internal static string DDTSensorsView_Change_decrease_2 {
            get {
                return ResourceManager.GetString("DDTSensorsView_Change_decrease_2", resourceCulture);
            }
        }
        
        internal static string DDTSensorsView_Change_polling_resolution {
            get {
                return ResourceManager.GetString("DDTSensorsView_Change_polling_resolution", resourceCulture);
            }
        }
        
        internal static string DDTSensorsView_Changing_the_response_timeout_from_sensors {
            get {
                return ResourceManager.GetString("DDTSensorsView_Changing_the_response_timeout_from_sensors", resourceCulture);
            }
        }
        
        internal static string DDTSensorsView_Changing_the_sensor_address {
            get {
                return ResourceManager.GetString("DDTSensorsView_Changing_the_sensor_address", resourceCulture);
            }
        }
        
        internal static string DeadBand {
            get {
                return ResourceManager.GetString("DeadBand", resourceCulture);
            }
        }
        
        internal static string DeadBandAbsolute {
            get {
                return ResourceManager.GetString("DeadBandAbsolute", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DecimationChain {
            get {
                object obj = ResourceManager.GetObject("DecimationChain", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string DegreeSignaling {
            get {
                return ResourceManager.GetString("DegreeSignaling", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Delete {
            get {
                object obj = ResourceManager.GetObject("Delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap delete_2 {
            get {
                object obj = ResourceManager.GetObject("delete_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Delete_Protect {
            get {
                object obj = ResourceManager.GetObject("Delete_Protect", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Delete1 {
            get {
                object obj = ResourceManager.GetObject("Delete1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string DeletedElementProtectGroupMessage {
            get {
                return ResourceManager.GetString("DeletedElementProtectGroupMessage", resourceCulture);
            }
        }
        
        internal static string DeletedProtectGroupFrameMessage {
            get {
                return ResourceManager.GetString("DeletedProtectGroupFrameMessage", resourceCulture);
            }
        }
        
        internal static string DeleteSignal {
            get {
                return ResourceManager.GetString("DeleteSignal", resourceCulture);
            }
        }
        
        internal static string DeleteTimeDelays {
            get {
                return ResourceManager.GetString("DeleteTimeDelays", resourceCulture);
            }
        }
        
        internal static string DeliveryNameToolTip {
            get {
                return ResourceManager.GetString("DeliveryNameToolTip", resourceCulture);
            }
        }
        
        internal static string DescSpanish {
            get {
                return ResourceManager.GetString("DescSpanish", resourceCulture);
            }
        }
        
        internal static string DiagnosticOutputToBlocksForm_chkBxLstMeasuringOrganEightIndex_ItemChecked_Нет_установленных_битов__ {
            get {
                return ResourceManager.GetString("DiagnosticOutputToBlocksForm_chkBxLstMeasuringOrganEightIndex_ItemChecked_Нет_установ" +
                        "ленных_битов__", resourceCulture);
            }
        }
        
        internal static string DiagnosticOutputToBlocksForm_LoadCZGConfig__нет_ {
            get {
                return ResourceManager.GetString("DiagnosticOutputToBlocksForm_LoadCZGConfig__нет_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DiagnosticToBlock {
            get {
                object obj = ResourceManager.GetObject("DiagnosticToBlock", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string DigitalBlockCircuitSignalType {
            get {
                return ResourceManager.GetString("DigitalBlockCircuitSignalType", resourceCulture);
            }
        }
        
        internal static string DigitalLineInterface {
            get {
                return ResourceManager.GetString("DigitalLineInterface", resourceCulture);
            }
        }
        
        internal static string DigitalOutputBlockCircuitSignalType {
            get {
                return ResourceManager.GetString("DigitalOutputBlockCircuitSignalType", resourceCulture);
            }
        }
        
        internal static string DigitalTransceiver {
            get {
                return ResourceManager.GetString("DigitalTransceiver", resourceCulture);
            }
        }
        
        internal static string DispatcherNameOfDevice {
            get {
                return ResourceManager.GetString("DispatcherNameOfDevice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Down_Strelka {
            get {
                object obj = ResourceManager.GetObject("Down_Strelka", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Down_Strelka1 {
            get {
                object obj = ResourceManager.GetObject("Down_Strelka1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap Down_Strelka2 {
            get {
                object obj = ResourceManager.GetObject("Down_Strelka2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        /// <summary>
        ///   Ищет локализованный ресурс типа System.Drawing.Bitmap.
        /// </summary>
        internal static System.Drawing.Bitmap DS {
            get {
                object obj = ResourceManager.GetObject("DS", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string DspSignalType {
            get {
                return ResourceManager.GetString("DspSignalType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Возврат.
        /// </summary>
        internal static string DTLogicElementTypeViewModel_Title_Возврат {
            get {
                return ResourceManager.GetString("DTLogicElementTypeViewModel_Title_Возврат", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Срабатывание.
        /// </summary>
        internal static string DTLogicElementTypeViewModel_Title_Срабатывание {
            get {
                return ResourceManager.GetString("DTLogicElementTypeViewModel_Title_Срабатывание", resourceCulture);
            }
        }
    }
}
