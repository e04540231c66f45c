/*
 * Holds the most recently known state of a terminal as plain settable properties filled in by
 * other code: work mode, state and alarm flags, line measurements, attenuator levels and the
 * terminal's clock fields. The only derived values are the corrected line voltage and current,
 * which add correction offsets read from the owning HFTTerminal's TermDataModel settings on every
 * get.
 */
using System;
using System.Collections;

namespace HFTransceiverClasses
{
    /// <summary>
    /// Возвращает состояние терминала
    /// </summary>
    public class HFTStates
    {
        HFTTerminal _owner;
        /// <summary>
        /// The owner is stored without a null check; the corrected properties dereference it, so a
        /// null owner, or one without TermDataModel.Settings, fails only when they are read.
        /// </summary>
        public HFTStates(HFTTerminal owner)
        {
            _owner = owner;
        }
        #region States
        /// <summary>
        /// Текущий режим работы
        /// </summary>
        public StateEnums.WorkModeTypes WorkMode { get; set; }
        /// <summary>
        /// Текущий режим состояния
        /// </summary>
        public StateEnums.StateTypes State { get; set; }

        /// <summary>
        /// Флаги системных сигналов
        /// </summary>
        public StateEnums.SystemAlarmFlagTypes SystemAlarmFlags { get; set; }

        /// <summary>
        /// Флаги сигналов блокировок
        /// </summary>
        public StateEnums.BlocksAlarmFlagTypes BlocksAlarmFlags { get; set; }

        /// <summary>
        /// Флаги сигнализации
        /// </summary>
        public StateEnums.WarningFlagTypes WarningFlags { get; set; }

        /// <summary>
        /// Режим работы Антиочаг
        /// </summary>
        public byte ACWorkMode { get; set; }

        /// <summary>
        /// Время до следующего цикла антиочага
        /// </summary>
        public UInt16 TimeBeforeNextACCicle { get; set; }

        /// <summary>
        /// Напряжение в линии (дБ)
        /// </summary>
        public Int32 VoltageInLine { get; set; }

        /// <summary>
        /// Скорректированное напряжение в линии (дБ)
        /// возвращает 0, если напряжение в целом 0, или скорректированное = 0 
        /// </summary>
        public int CorrectedVoltageInLine
        {
            get
            {
                // The offset always comes from TermDataModel, whatever the terminal's
                // UseCfgDataModel setting. Example: VoltageInLine 20 with CorrectOutputVoltage -5
                // gives 15; with -25 the sum is -5 and 0 is returned; VoltageInLine 0 gives 0 even
                // with a positive offset.
                var corrected = VoltageInLine + _owner.TermDataModel.Settings.HftParameters.CorrectOutputVoltage;
                return corrected > 0 && VoltageInLine > 0 ? corrected : 0;
            }
        }

        /// <summary>
        /// Ток в линии (дБА)
        /// </summary>
        public Int32 CurrentInLine { get; set; }

        /// <summary>
        /// Скорректированный ток в линии (дБА)
        /// Возвращает 0, если ток при измерении был 0, или скоректированное значение = 0
        /// </summary>
        public int CorrectedCurrentInLine
        {
            get
            {
                // The rule is the same as for voltage: CurrentInLine 12 with CorrectOutputCurrent
                // 3 gives 15, and any non-positive raw value or sum returns 0.
                var corrected = CurrentInLine + _owner.TermDataModel.Settings.HftParameters.CorrectOutputCurrent;
                return corrected > 0 && CurrentInLine > 0 ? corrected : 0;
            }
        }

        /// <summary>
        /// Уровень ослабления аттенюатора ПЗ (дБ)
        /// </summary>
        public SByte Pz_AttenuatorLevel { get; set; }

        /// <summary>
        /// Уровень ослабления аттенюатора ПК1 (дБ)
        /// </summary>
        public SByte Pk1_AttenuatorLevel { get; set; }

        /// <summary>
        /// Уровень ослабления аттенюатора ПК2 (дБ)
        /// </summary>
        public SByte Pk2_AttenuatorLevel { get; set; }

        /// <summary>
        /// Дата, которую нужно будет установить в терминале
        /// </summary>
        public DateTime DateTimeToSet { get; set; }

        /// <summary>
        /// Год, установленный в терминале
        /// </summary>
        public byte Year { get; set; }

        /// <summary>
        /// Месяц, установленный в терминале
        /// </summary>
        public byte Month { get; set; }

        /// <summary>
        /// День, установленный в терминале
        /// </summary>
        public byte Day { get; set; }

        /// <summary>
        /// Час, установленный в терминале
        /// </summary>
        public byte Hour { get; set; }
        /// <summary>
        /// Минута, установленный в терминале
        /// </summary>
        public byte Minute { get; set; }

        /// <summary>
        /// Секунда, установленный в терминале
        /// </summary>
        public byte Second { get; set; }


        /// <summary>
        /// No bit is read. GroupType.Second returns false; GroupType.Third returns false when the
        /// array has fewer than 12 entries; any other group returns true. For example, Third with a
        /// 10-bit array gives false and with a 16-bit array gives true. A null array throws
        /// NullReferenceException for every group except Second.
        /// </summary>
        public bool GetBits(BitArray bitArray, GroupType group)
        {
            int i = 0;

            if (group == GroupType.Second) return false;
            if (group == GroupType.Third)
                i = 12;

            if (bitArray.Length < i) return false;

            return true;

        }
        #endregion
    }
}
