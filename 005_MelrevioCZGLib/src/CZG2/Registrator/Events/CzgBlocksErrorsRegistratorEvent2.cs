using System;
using System.Globalization;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.CZGLib.CZG2.Registrator.Events
{
    /// <summary>
    /// Репрезентация ошибки блока в регистраторе.
    /// </summary>
    [Serializable]
    internal class CzgBlocksErrorsRegistratorEvent2 : CzgRegistratorEvent2
    {
        /// <summary>
        /// Связанный с данным регистратором блок ЦЗГ 2.х.
        /// </summary>
        public CzgBlock2 CzgBlock2 { get; private set; }

        /// <summary>
        /// Код ошибки.
        /// </summary>
        public int ErrorCode { get; private set; }

        /// <summary>
        /// Возможность информации о регистраторе мапить в шину арм устройства.
        /// </summary>
        public override bool Registerable
        {
            // Block errors can always be mapped, whether or not the code is described.
            get { return true; }
        }

        /// <summary>
        /// Необходимо ли его показывать в АРМ устройства
        /// </summary>
        public override bool ShowInARM
        {
            // Events for undescribed codes (a null _blockErrorCode) are hidden and disabled, and
            // none of their flags are allowed.
            get { return _blockErrorCode?.Visible ?? false; }
        }

        /// <summary>
        /// Можно ли изменять рег и журнал АРМ устройства
        /// </summary>
        public override bool Enabled
        {
            get { return _blockErrorCode?.AllowChangeRegister ?? false; }
        }

        /// <summary>
        /// Разрешена ли регистрация
        /// </summary>
        public override bool RegistrationAllowed
        {
            get { return _blockErrorCode?.AllowRegister ?? false; }
        }

        /// <summary>
        /// Можно ли изменять рег и журнал АРМ устройства
        /// </summary>
        public override bool EditingAllowed
        {
            // Editing follows AllowChangeRegister, as Enabled does; RegistrationAllowed follows
            // AllowRegister.
            get { return _blockErrorCode?.AllowChangeRegister ?? false; }
        }

        /// <summary>
        /// Информация об ошибке из лзг яруса.
        /// </summary>
        private LzgBlockErrorCode _blockErrorCode;

        /// <summary>
        /// .ctor
        /// </summary>
        /// <param name="owner">Владелец - группа регистратора.</param>
        /// <param name="block">Блок ЦЗГ 2.х.</param>
        /// <param name="errCode">Информация об ошибке из лзг яруса.</param>
        /// <param name="code">Код ошибки.</param>
        public CzgBlocksErrorsRegistratorEvent2(CzgRegistratorGroup2 owner, CzgBlock2 block, LzgBlockErrorCode errCode, int code) : base(owner)
        {
            this.CzgBlock2 = block;
            this._blockErrorCode = errCode;
            ErrorCode = code;
            // The name is built here but AcceptChanges is not called; the group calls it only for
            // described codes.
            this.Name = GetEventName(block, ErrorCode);
        }

        /// <summary>
        /// Получить имя события для регистратора.
        /// </summary>
        public string GetEventName(CzgBlock2 block, int errorCode)
        {
            // errorCode is not used. An undescribed code gives a name made of the block name in
            // brackets followed by a space.
            return string.Format(CultureInfo.CurrentCulture, "[{0}] {1}", block.Name, _blockErrorCode?.Message ?? string.Empty);
        }

        /// <summary>
        /// Вызывается при обновлении "регистратором" имени события
        /// </summary>
        public void OnUpdate()
        {
            Name = GetEventName(CzgBlock2, ErrorCode);
        }
    }
}
