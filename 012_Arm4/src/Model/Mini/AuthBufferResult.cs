namespace Arm4.Model.Mini
{
    /// <summary>
    /// Результаты авторизации
    /// </summary>
    internal enum AuthBufferResult
    {
        /// <summary>
        /// Успешная авторизация
        /// </summary>
        success,
        /// <summary>
        /// Неверный ответ от терминала
        /// </summary>
        errorAnswer,
        /// <summary>
        /// Неверный пароль пользователя
        /// </summary>
        wrongPass,
        /// <summary>
        /// Нет доступа у пользователя 
        /// </summary>
        noAccess,
        /// <summary>
        /// Длина имени пользователя превышена
        /// </summary>
        loginLong,
        /// <summary>
        /// Длина пароля превышена
        /// </summary>
        passLong,
    }
}
