namespace Arm4.View
{
    /// <summary>
    /// Проверка корректности введённых логина и пароля.
    /// </summary>
    /// <param name="login">Логин.</param>
    /// <param name="password">Пароль.</param>
    /// <param name="error">Ошибка работы с терминалом.</param>
    /// <returns>Успешность.</returns>
    public delegate bool UserDataValidation(string login, string password, out string error);
}
