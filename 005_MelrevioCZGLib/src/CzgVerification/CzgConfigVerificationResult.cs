using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Melrevio.CZGLib.CzgVerification
{
    /// <summary>
    /// Содержит список сообщений, сгенерированных при проверке конфигурации.
    /// </summary>
    public class CzgConfigVerificationResult
    {
        /// <summary>
        /// Messages are kept in the order rules add them, so indexes used by GetMessage follow the
        /// order in which the verifier ran its rules.
        /// </summary>
        private readonly List<CzgConfigVerificationMessage> _messages;

        /// <summary>
        /// Количество сообщений, добавленных в результат.
        /// </summary>
        public int MessagesCount
        {
            // Counts every level together: errors, warnings and configuration-level errors.
            get { return _messages.Count; }
        }

        /// <summary>
        /// Количество сообщений, уровня <see cref="CzgConfigVerificationMessageLevel.Error"/>
        /// </summary>
        public int ErrorsCount
        {
            // Only the Error level is counted; ConfigError and Warning messages do not add to this
            // number, so a result with only configuration-level errors reports zero here.
            get { return _messages.Count(msg => msg.Level == CzgConfigVerificationMessageLevel.Error); }
        }

        /// <summary>
        /// Сообщения, добавленные в результат.
        /// </summary>
        public ReadOnlyCollection<CzgConfigVerificationMessage> Messages
        {
            // Returns a read-only wrapper over the live list, so callers can't add or remove
            // messages, but messages added later still show through a wrapper they already hold.
            get { return _messages.AsReadOnly();  }
        }

        /// <summary>
        /// Инициализация нового экземпляра класса <see cref="CzgConfigVerificationResult"/>
        /// </summary>
        public CzgConfigVerificationResult()
        {
            _messages = new List<CzgConfigVerificationMessage>();
        }

        /// <summary>
        /// Добавляет сообщение об ошибке в результат.
        /// </summary>
        /// <param name="msg"> Текст сообщения.</param>
        /// <param name="errorResolver">Обработчик ошибки, вызываемый при запросе на исправление. Если <see langword="null"/>, текущее сообщение не имеет обработчика ошибки.</param>
        /// <param name="force"><see langword="true"/>, если исправление ошибки выполняется автоматически при загрузке конфигурации; <see langword="false"/> - если будет показано сообщение.</param>
        /// <param name="resolverCancel"><see langword="true"/>, если при показе этого сообщения редактирование конфигурации запрещено; <see langword="false"/> - редактирование разрешено.</param>
        internal void AddErrorMessage(string msg, CzgConfigVerificationErrorResolver errorResolver = null, bool force = false, bool resolverCancel = false)
        {
            // Plain errors and warnings never forbid saving; the last argument, disableSave, is
            // fixed to false here.
            _messages.Add(new CzgConfigVerificationMessage(CzgConfigVerificationMessageLevel.Error, msg, errorResolver, force, resolverCancel, false ));
        }

        /// <summary>
        /// Добавляет предупреждение в результат.
        /// </summary>
        /// <param name="msg"> Текст сообщения.</param>
        /// <param name="errorResolver">Обработчик ошибки, вызываемый при запросе на исправление. Если <see langword="null"/>, текущее сообщение не имеет обработчика ошибки.</param>
        /// <param name="force"><see langword="true"/>, если исправление ошибки выполняется автоматически при загрузке конфигурации; <see langword="false"/> - если будет показано сообщение.</param>
        /// <param name="resolverCancel"><see langword="true"/>, если при показе этого сообщения редактирование конфигурации запрещено; <see langword="false"/> - редактирование разрешено.</param>
        internal void AddWarningMessage(string msg, CzgConfigVerificationErrorResolver errorResolver = null, bool force = false, bool resolverCancel = false)
        {
            // Same flags as an error apart from the level; disableSave is always false for
            // warnings.
            _messages.Add(new CzgConfigVerificationMessage(CzgConfigVerificationMessageLevel.Warning, msg, errorResolver, force, resolverCancel, false));
        }

        /// <summary>
        /// Добавляет сообщение с ошибкой уровня конфигурации.
        /// </summary>
        /// <param name="msg"> Текст сообщения.</param>
        /// <param name="errorResolver">Обработчик ошибки, вызываемый при запросе на исправление. Если <see langword="null"/>, текущее сообщение не имеет обработчика ошибки.</param>
        /// <param name="force"><see langword="true"/>, если исправление ошибки выполняется автоматически при загрузке конфигурации; <see langword="false"/> - если будет показано сообщение.</param>
        /// <param name="resolverCancel"><see langword="true"/>, если при показе этого сообщения редактирование конфигурации запрещено; <see langword="false"/> - редактирование разрешено.</param>
        /// <param name="disableSave"><see langword="true"/>, если при показе этого сообщения сохранение конфигурации запрещено; <see langword="false"/> - сохранение разрешено.</param>
        internal void AddConfigErrorMessage(string msg, CzgConfigVerificationErrorResolver errorResolver = null, bool force = false, bool resolverCancel = false, bool disableSave = false)
        {
            // This is the only kind of message that can forbid saving the configuration through
            // disableSave.
            _messages.Add(new CzgConfigVerificationMessage(CzgConfigVerificationMessageLevel.ConfigError, msg, errorResolver, force, resolverCancel, disableSave));
        }

        /// <summary>
        /// Извлекает сообщение по указанному индексу.
        /// </summary>
        public CzgConfigVerificationMessage GetMessage(int index)
        {
            // Rejects negative and too-large indexes with an explicit ArgumentOutOfRangeException
            // naming "index"; on an empty result every index is out of range.
            if (index < 0 || index >= _messages.Count) throw new ArgumentOutOfRangeException("index");
            return _messages[index];
        }
    }
}
