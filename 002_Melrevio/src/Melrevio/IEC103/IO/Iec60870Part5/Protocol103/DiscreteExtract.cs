using System;

namespace Melrevio.IEC103.IO.Iec60870Part5.Protocol103
{
    #region Структуры

    /// <summary>
    /// Определяет блок данных с выравниванием по байтам (<seealso cref="T:FramedUnits"/>), применяемый в ASDU типов 
    /// 1, 2, 50, 53, 70, 250, 251. Не содержит расширения.
    /// </summary>
    public struct DiscreteDataUnit : IFunInf
    {
        public bool Value { get; set; }
        public byte Fun { get; set; }
        public byte Inf { get; set; }
    }

    #endregion

    /// <summary>
    /// Предоставляет методы и свойства, извлекающие из блоков прикладного уровня 
    /// <seealso cref="PermanentAsdu"/>, относящихся к дискретным данным, значения переменных.
    /// Переменные класса являются read-only.
    /// </summary>
    public class DiscreteExtract
    {
        #region Закрытые переменные

        private readonly byte _fun;
        private readonly bool _hasInfoId;
        private readonly bool _hasTime;
        private readonly byte _inf;
        private readonly byte _infoId;
        private readonly TimeSpan _time;
        private readonly bool _timeIsInvalid;
        private readonly bool? _value;
        
        #endregion

        #region Конструкторы

        /// <summary>
        /// Инициализирует новый экземпляр класса Protocol103.DiscreteExtract, содержащий значения ASDU из блока данных, 
        /// определённого параметром asdu.
        /// Поля HasTime и HasInfoId устанавливаются в соответствии с типом блока данных.
        /// </summary>
        /// <param name="asdu">Блок данных.</param>
        public DiscreteExtract(PermanentAsdu asdu)
        {
            if (asdu == null)
                throw new ArgumentNullException("Аргумент asdu не может быть null.");
            
            _fun = asdu.Fun;
            _inf = asdu.Inf;
            // Checked before the Ext classes. The fields taken in each branch have the same
            // meaning; only the standard types fix HasTime and HasInfoId to true.
            if (asdu is AsduOfTimeTaggedMessage)
            {
                var tmAsdu = asdu as AsduOfTimeTaggedMessage;
                _value = tmAsdu.Value;
                _hasTime = true;
                _time = tmAsdu.Time;
                _timeIsInvalid = tmAsdu.TimeIsInvalid;
                _hasInfoId = true;
                _infoId = tmAsdu.InfoId;
            }
            else if (asdu is AsduOfTimeTaggedMessageWithTime)
            {
                var tmAsdu = asdu as AsduOfTimeTaggedMessageWithTime;
                _value = tmAsdu.Value;
                _hasTime = true;
                _time = tmAsdu.Time;
                _timeIsInvalid = tmAsdu.TimeIsInvalid;
                _hasInfoId = true;
                _infoId = tmAsdu.InfoId;
            }
            else if (asdu is ExtAsduOfTimeTaggedMessage)
            {
                var extAsdu = asdu as ExtAsduOfTimeTaggedMessage;
                _value = extAsdu.Value;
                // The extended forms may lack a time or an info id, so their presence flags are
                // copied from the block.
                _hasTime = extAsdu.HasTime;
                _time = extAsdu.Time;
                _timeIsInvalid = extAsdu.TimeIsInvalid;
                _hasInfoId = extAsdu.HasInfoId;
                _infoId = extAsdu.InfoId;
            }
            else if (asdu is ExtAsduOfTimeTaggedMessageWithTime)
            {
                var extAsdu = asdu as ExtAsduOfTimeTaggedMessageWithTime;
                _value = extAsdu.Value;
                _hasTime = extAsdu.HasTime;
                _time = extAsdu.Time;
                _timeIsInvalid = extAsdu.TimeIsInvalid;
                _hasInfoId = extAsdu.HasInfoId;
                _infoId = extAsdu.InfoId;
            }
            else
            {
                // Only the four types accepted by IsSupported get here without throwing. Call
                // IsSupported first to avoid this exception.
                throw new ArgumentException("Заданный аргумент не поддерживается.");
            }
        }

        #endregion

        #region Открытые методы и свойства

        /// <summary>
        /// Возвращает функциональный тип элементов из блока данных.
        /// </summary>
        public byte Fun
        {
            get { return _fun; }
        }

        /// <summary>
        /// Возвращает информационный тип элементов из блока данных.
        /// </summary>
        public byte Inf
        {
            get { return _inf; }
        }

        /// <summary>
        /// Возвращает состояние дискретного значения.
        /// </summary>
        public bool? Value
        {
            // Nullable, although every path of the constructor sets it from the block.
            get { return _value; }
        }
        
        /// <summary>
        /// Возвращает признак наличия временной метки у дискретных данных.
        /// </summary>
        public bool HasTime
        {
            get { return _hasTime; }
        }

        /// <summary>
        /// Возвращает временную метку дискретных данных.
        /// </summary>
        public TimeSpan Time
        {
            // Meaningful only when HasTime is true; otherwise it holds whatever the extended block
            // gave.
            get { return _time; }
        }

        /// <summary>
        /// Возвращает признак недостоверности временной метки в дискретном блоке; false: метка достоверна.
        /// </summary>
        public bool TimeIsInvalid
        {
            get { return _timeIsInvalid; }
        }
        
        /// <summary>
        /// Возвращает признак наличия идентификатора вида неисправности у дискретных данных.
        /// </summary>
        public bool HasInfoId
        {
            get { return _hasInfoId; }
        }

        /// <summary>
        /// Возвращает идентификатор вида неисправности.
        /// </summary>
        public byte InfoId
        {
            // Meaningful only when HasInfoId is true.
            get { return _infoId; }
        }

        /// <summary>
        /// Возвращает значение, указывающее, является ли класс Protocol103.DiscreteExtract поддерживаемым для заданного блока данных.
        /// </summary>
        /// <param name="asdu">Блок данных.</param>
        /// <returns></returns>
        public static bool IsSupported(PermanentAsdu asdu)
        {
            // Must list exactly the types the constructor handles, so that true here means the
            // constructor will not throw for that reason.
            return asdu is AsduOfTimeTaggedMessage
                || asdu is AsduOfTimeTaggedMessageWithTime
                || asdu is ExtAsduOfTimeTaggedMessage
                || asdu is ExtAsduOfTimeTaggedMessageWithTime;
        }
        
        #endregion
    }
    
    /// <summary>
    /// Определяет информацию регистратора.
    /// </summary>
    [Serializable]
    public struct DisturbanceInfo
    {
        /// <summary>
        /// Номер записи. Нумерация непрерывная, начиная с 1. Если запись отсутствует, номер равен 0.
        /// </summary>
        public ushort FaultNumber { get; set; }

        /// <summary>
        /// Признак срабатывания регистратора(выполнение условия записи)
        /// </summary>
        public bool Trip { get; set; }

        /// <summary>
        /// Признак выполнения передачи данных о записи.
        /// </summary>
        public bool Transmission { get; set; }

        /// <summary>
        /// Признак тестового режима.
        /// </summary>
        public bool TestMode { get; set; }

        /// <summary>
        /// Признак запуска регистратора защитой(по неисправности).
        /// </summary>
        public bool InitByProtection { get; set; }

        /// <summary>
        /// Дата и время появления записи.
        /// </summary>
        public DateTime DateTime { get; set; }

        /// <summary>
        /// Признак недостоверности временной метки; false: дата и время достоверны.
        /// </summary>
        public bool TimeIsInvalid { get; set; }

        /// <summary>
        /// Размер файла записи в байтах.
        /// </summary>
        public long Size { get; set; }
    }
}
