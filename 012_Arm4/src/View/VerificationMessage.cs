using Cfg.Properties;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CzgVerification;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    /// <summary>
    /// Представление верификационного сообщения
    /// </summary>
    public class VerificationMessage : ViewModelBase
    {
        private readonly CzgConfigVerificationMessage _msg; // верификационное сообщение
        /// <summary>
        /// Whether this message should be fixed when resolvers are applied.
        /// </summary>
        private bool _resolve; // флаг исправления ошибок модели

        public string Msg => _msg.Text;

        /// <summary>
        /// Имеется ли исправитель для сообщения
        /// </summary>
        public bool HasResolver => _msg.ErrorResolver != null;

        /// <summary>
        /// Является ли сообщение ошибкой
        /// </summary>
        public bool IsError => _msg.Level == CzgConfigVerificationMessageLevel.Error;

        /// <summary>
        /// Нужно ли запретить сохранение модели в адекватном состоянии
        /// </summary>
        public bool DisableSaving => _msg.DisableSaving;
        
        public string ImageRes
        {
            get { return "/SmartMonitor;component/Images/" + (IsError ? "error16.png" : "warning16.png"); }
        }

        public bool Resolve
        {
            get { return _resolve; }
            set
            {
                // Forced messages and messages with no resolver ignore the change, so the checkbox
                // keeps its value.
                if (_msg.Force || !HasResolver)
                    return;
                _resolve = value;
            }
        }

        public VerificationMessage(CzgConfigVerificationMessage msg)
        {
            _msg = msg;

            // По умолчанию исправление включено только для тех сообщений, которые можно исправить 
            _resolve = HasResolver;
        }

        /// <summary>
        /// Выполнить исправление 
        /// </summary>
        public void DoResolve(CzgConfig2 config)
        {
            // Throws when HasResolver is false, so call it only for messages that have a resolver.
            _msg.ErrorResolver.Resolve(config);
        }
    }
}
