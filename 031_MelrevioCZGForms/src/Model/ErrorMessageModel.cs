using Melrevio.CZGLib.CzgVerification;

namespace Melrevio.CZGForms.Model
{
    /// <summary>
    /// Сообщение проверки конфигурации в списке ошибок: номер, текст и решение ошибки.
    /// </summary>
    public class ErrorMessageModel
    {
        public int Number { get; set; }

        public CzgConfigVerificationMessage Source { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Исправлять ли ошибку её решателем.
        /// </summary>
        public bool ResolveError { get; set; }

        public bool ErrorResolverExists { get; set; }

        public string ErrorResolverDescription { get; set; }

        /// <summary>
        /// Ошибка запрещает сохранение конфигурации.
        /// </summary>
        public bool DisableSaving { get; set; }
    }
}
