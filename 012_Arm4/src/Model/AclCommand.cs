namespace Arm4.Model
{
    /// <summary>
    /// Access-control command codes sent to the terminal. The numbers are wire values, so they must
    /// not be renumbered. 0x08, 0x12 and 0x19..0x1D are unused.
    /// </summary>
    public enum AclCommand
    {
        /// <summary>
        /// Session codes: enter, leave applying changes, leave dropping changes, and a no-op.
        /// </summary>
        AMC_ENTER = 0x00,
        AMC_EXIT_APPLY_CHANGES = 0x01,
        AMC_EXIT_DROP_CHANGES = 0x02,
        /// <summary>
        /// The no-op code sits inside the session codes, before the query commands.
        /// </summary>
        AMC_NOP = 0x03,
        /// <summary>
        /// Получить количество возможных прав
        /// входные данные аргументы AMC_GET_COUNT_OF_PERMISSIONS
        /// выходные данные AMC_GET_COUNT_OF_PERMISSIONS
        /// </summary>
        AMC_GET_COUNT_OF_PERMISSIONS = 0x04,
        /// <summary>
        /// Получть право по индексу
        /// входные данные аргументы AMC_GET_PERMISSION_BY_INDEX
        /// выходные данные AMC_GET_PERMISSION_BY_INDEX
        /// </summary>
        AMC_GET_PERMISSION_BY_INDEX = 0x05,
        /// <summary>
        /// Получить количество групп
        /// входные данные аргументы AMC_GET_COUNT_OF_GROUPS
        /// выходные данные AMC_GET_COUNT_OF_GROUPS
        /// </summary>
        AMC_GET_COUNT_OF_GROUPS = 0x06,
        /// <summary>
        /// получить группу по индексу
        /// входные данные аргументы AMC_GET_GROUP_BY_INDEX
        /// выходные данные AMC_GET_GROUP_BY_INDEX
        /// </summary>
        AMC_GET_GROUP_BY_INDEX = 0x07,

        /// <summary>
        /// Создать группу
        /// входные данные аргументы AMC_CREATE_GROUP
        /// выходные данные AMC_CREATE_GROUP
        /// </summary>
        AMC_CREATE_GROUP = 0x09,
        /// <summary>
        /// Удалить группу
        /// входные данные аргументы AMC_DELETE_GROUP
        /// выходные данные AMC_DELETE_GROUP
        /// </summary>
        AMC_DELETE_GROUP = 0x0A,
        /// <summary>
        /// Переименовать группу
        /// входные данные аргументы AMC_RENAME_GROUP
        /// выходные данные AMC_RENAME_GROUPS_RESPONSE
        /// </summary>
        AMC_RENAME_GROUP = 0x0B,
        /// <summary>
        /// Добавить право в группу
        /// входные данные аргументы AMC_ADD_PERMISSION_TO_GROUP
        /// выходные данные AMC_ADD_PERMISSION_TO_GROUP
        /// </summary>
        AMC_ADD_PERMISSION_TO_GROUP = 0x0C,
        /// <summary>
        /// Удалить право из группы
        /// входные данные аргументы AMC_REMOVE_PERMISSION_FROM_GROUP
        /// выходные данные AMC_REMOVE_PERMISSION_FROM_GROUP_RESPONSE
        /// </summary>
        AMC_REMOVE_PERMISSION_FROM_GROUP = 0x0D,
        /// <summary>
        /// Получить количество пользователей
        /// входные данные аргументы AMC_GET_COUNT_OF_USERS
        /// выходные данные AMC_GET_COUNT_OF_USERS
        /// </summary>
        AMC_GET_COUNT_OF_USERS = 0x0E,
        /// <summary>
        /// Получить пользователя по индексу
        /// входные данные аргументы AMC_GET_USER_BY_INDEX
        /// выходные данные AMC_GET_USER_BY_INDEX
        /// </summary>
        AMC_GET_USER_BY_INDEX = 0x0F,
        /// <summary>
        /// Создать пользователя
        /// входные данные аргументы AMC_CREATE_USER
        /// выходные данные AMC_CREATE_USER
        /// </summary>
        AMC_CREATE_USER = 0x10,
        /// <summary>
        /// Удалить пользователя
        /// входные данные аргументы AMC_DELETE_USER
        /// выходные данные AMC_DELETE_USER
        /// </summary>
        AMC_DELETE_USER = 0x11,
        /// <summary>
        /// переименовать пользователя
        /// входные данные аргументы AMC_RENAME_USER
        /// выходные данные AMC_RENAME_USER
        /// </summary>
        AMC_RENAME_USER = 0x13,
        /// <summary>
        /// Установить пароль
        /// входные данные аргументы AMC_SET_USER_PASSWORD
        /// выходные данные AMC_SET_USER_PASSWORD
        /// </summary>
        AMC_SET_USER_PASSWORD = 0x14,
        /// <summary>
        /// добавить пользователя в группу
        /// входные данные аргументы AMC_ADD_USER_TO_GROUP
        /// выходные данные AMC_ADD_USER_TO_GROUP
        /// </summary>
        AMC_ADD_USER_TO_GROUP = 0x15,
        /// <summary>
        /// Удалить пользователя из группы
        /// входные данные аргументы AMC_REMOVE_USER_FROM_GROUP_RESPONSE
        /// выходные данные AMC_REMOVE_USER_FROM_GROUP_RESPONSE
        /// </summary>
        AMC_REMOVE_USER_FROM_GROUP = 0x16,

        /// <summary>
        ///Получить количество прав в группе
        ///входные данные AMC_GET_COUNT_OF_PERMISSIONS_OF_GROUP
        ///выходные данные AMC_GET_COUNT_OF_PERMISSIONS_OF_GROUP
        /// </summary>
        AMC_GET_COUNT_OF_PERMISSIONS_OF_GROUP = 0x17,
        /// <summary>
        ///получить право группы по индексу. Входные данные AMC_GET_PERMISSION_OF_GROUP_BY_INDEX
        ///выходные данные AMC_GET_PERMISSION_OF_GROUP_BY_INDEX
        /// </summary>
        AMC_GET_PERMISSION_OF_GROUP_BY_INDEX = 0x18,
        
        /// <summary>
        /// Получить количество пользователей в группе
        /// входные данные AMC_GET_COUNT_OF_USERS_OF_GROUP
        /// выходные данные AMC_GET_COUNT_OF_USERS_OF_GROUP
        /// </summary>
        AMC_GET_COUNT_OF_USERS_OF_GROUP = 30,
        /// <summary>
        /// получить пользователя группы по индексу
        /// входные данные AMC_GET_USER_OF_GROUP_BY_INDEX
        /// выходные данные AMC_GET_USER_OF_GROUP_BY_INDEX
        /// </summary>
        AMC_GET_USER_OF_GROUP_BY_INDEX = 0x1F,

        /// <summary>
        /// Получить пароль по индексу
        /// входные данные AMC_GET_PASSWORD_BY_INDEX
        /// выходные данные AMC_GET_PASSWORD_BY_INDEX
        /// </summary>
        AMC_GET_PASSWORD_BY_INDEX = 32,

        /// <summary>
        /// Получть настройку активных сессий у пользователя по индексу
        /// входные данные AMC_GET_ACTIVE_SESSIONS_LIMIT_OF_USER
        /// выходные данные AMC_GET_ACTIVE_SESSIONS_LIMIT_OF_USER
        /// </summary>
        AMC_GET_ACTIVE_SESSIONS_LIMIT_OF_USER = 33,

        /// <summary>
        /// Установить настройку активных сессий у пользователя по индексу
        /// входные данные AMC_SET_ACTIVE_SESSIONS_LIMIT_OF_USER
        /// выходные данные AMC_SET_ACTIVE_SESSIONS_LIMIT_OF_USER
        /// </summary>
        AMC_SET_ACTIVE_SESSIONS_LIMIT_OF_USER = 34,

        /// <summary>
        /// Получить количество разрешений у пользователя по индексу
        /// входные данные     AMC_GET_COUNT_PART_PERMISSIONS_OF_USER
        /// выходные данные    AMC_GET_COUNT_PART_PERMISSIONS_OF_USER
        /// </summary>
        AMC_GET_COUNT_PART_PERMISSIONS_OF_USER = 35,

        /// <summary>
        /// Получить разрешения у пользователя по индексу
        /// входные данные     AMC_GET_PART_PERMISSIONS_BY_INDEX
        /// выходные данные    AMC_GET_PART_PERMISSIONS_BY_INDEX
        /// </summary>
        AMC_GET_PART_PERMISSIONS_BY_INDEX = 36,

        /// <summary>
        /// Получить пароль по id
        /// входные данные AMC_GET_PASSWORD_BY_ID
        /// выходные данные AMC_GET_PASSWORD_BY_ID
        /// </summary>
        AMC_GET_PASSWORD_BY_ID = 37,

        /// <summary>
        /// Получить информацию об устаревших паролях пользователей
        /// входные данные AMC_CHECK_OBSOLETES_PASSWORD
        /// выходные данные AMC_CHECK_OBSOLETES_PASSWORD
        /// </summary>
        AMC_CHECK_OBSOLETES_PASSWORD = 38,

        /// <summary>
        /// Поддержка установки времени устаревания пароля «общего» пользователя в днях
        /// </summary>
        AMC_SET_TIME_ALIVE_PASSWORD_OF_USER_IN_DAYS = 39,

        /// <summary>
        /// Поддержка получения времени устаревания пароля «общего» пользователя в днях
        /// </summary>
        AMC_GET_TIME_ALIVE_PASSWORD_OF_USER_IN_DAYS = 40,

        /// <summary>
        /// Получение кода ЭЩ в сообщении получения ключа для ввода пароля
        /// </summary>
        AMC_GET_KEY_FOR_PASSWORD = 41,

    }


}
