/*
 * Byte-valued codes used on the wire and in results: HFTModbusCommands is the command byte at
 * index 2 of every packet, HFTModbusInnerResultCodes is what HFTModbusCommand.Execute reports, and
 * UserRoles is the first byte of each TCP packet.
 */
namespace HFTProtocols
{
    public class Enums
    {
        /// <summary>
        /// Write commands are their read counterparts with bit 0x40 set, e.g. READ_GROUP2_PARAMS
        /// 0x03 and WRITE_GROUP2_PARAMS 0x43, READ_INFO 0x09 and WRITE_INFO 0x49; event reads are
        /// 0x81 to 0x84 and device error answers use 0xFC, 0xFE and 0xFF.
        /// </summary>
        public enum HFTModbusCommands : byte
        {
            //Неизвестная команда
            None = 0,
            //Чтение текущего состояния
            READ_CURRENT_STATE = 0x01,
            //Смена рабочего режима
            WRITE_WORK_MODE = 0x42,
            //Запись уставок группы параметров2
            WRITE_GROUP2_PARAMS = 0x43,
            //Чтение уставок группы параметров2
            READ_GROUP2_PARAMS = 0x03,
            //Запись уставок группы параметров3
            WRITE_GROUP3_PARAMS = 0x44,
            //Чтение уставок группы параметров3
            READ_GROUP3_PARAMS = 0x04,
            //Установка времени считывания
            SET_DATE_TIME = 0x45,
            //Запись паролей
            WRITE_PASSWORDS = 0x46,
            //Чтение паролей
            READ_PASSWORDS = 0x6,
            //Команды дистанционного управления
            REMOTE_CONTROL = 0x47,
            //Запись информации о объекте
            WRITE_INFO = 0x49,
            //Чтение информации о объекте
            READ_INFO = 0x09,
            //Чтение событий группы предупреждений
            READ_WARNING_EVENTS = 0x81,
            //Чтение событий группы срабатывания
            READ_OPERATIONAL_EVENTS = 0x82,
            //Чтение событий группы технологических сообщений
            READ_TECHNOLOGICAL_EVENTS = 0x83,
            //Чтение событий группы переменного тока
            READ_AC_EVENTS = 0x84,
            //Чтение параметров осциллограмм
            READ_OSCILL_PARAMS = 0x20,
            //Чтение данных осциллограмм
            READ_OSCILL = 0x21,
            //Ошибочная команда
            UNKNOW_COMMAND = 0xFC,
            //Ответ об ошибочной смене рабочего режима 
            IN_WORK_CHANGING_ERROR = 0xFE,
            //Ответ с ошибочной КС
            CONTROL_SUMM_ERROR = 0xFF,
        }

        /// <summary>
        /// Ok is 0, so a freshly built HFTModbusCommand reports Ok until Execute sets another code.
        /// </summary>
        public enum HFTModbusInnerResultCodes : byte
        {
            //Обмен успешен
            Ok = 0,
            //Ошибка контрольной суммы
            CsError = 1,
            //Неверная длина пакета
            PackLenError = 2,
            //Пустой ответ
            NullAnswer = 3,
            //Прочие ошибки
            OtherError = 4,
            //Соединение закрыто
            CONNECTION_CLOSED = 5,
            //Порт отказал в соединении
            PORT_CONNECTION_REFUSED = 6
        }
        /// <summary>
        /// HFT_TCP_Connection sends the value as a raw byte ahead of every packet; Default (0) is
        /// what HFTConnection assigns to a new link.
        /// </summary>
        public enum UserRoles : byte
        {
	        Default = 0x00,
	        admin = 0x01,
	        relay_engineer = 0x02, // ПРС
	        @operator = 0x03
        }
    }
}
