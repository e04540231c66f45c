/*
 * Holds what is known about one trigger of a discrete signal on a piece of electrical equipment,
 * and turns it into a multi-line Russian text report through ToString. That data covers the
 * trigger time and condition, phasors and symmetrical components before and during the failure,
 * extreme values, and the АПВ results. The report always prints the failure sections. The АПВ
 * block is added only when GetApvSuccessName matches the trigger signal's Index against one of the
 * equipment's four Hdr indices. HasConfiguredToApv answers a similar question by delegating to the
 * equipment object.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Comtrade;
using Melrevio.Comtrade.Properties;
using Melrevio.Comtrade.ViewModels.Hdr;
using Melrevio.UUtils;

namespace Melrevio.Comtrade.DataModels.Hdr
{
    public class ImosInfo
    {
        /// <summary>
        /// Информация о пуске
        /// </summary>
        public override string ToString()
        {
            //описание
            //дата и время
            //информация о ВЛЭП
            //Предаварийный режим: фазные напряжения и значения тока.
            //Симметричные составляющие токов и напряжений
            //Экстремальные значения тока и напряжения
            //параметры успешности АПВ
            var strBuilder = new StringBuilder();

            strBuilder.AppendLine("Информация о пуске");

            strBuilder.Append("Наименование электрооборудования: ");

            // The label above is written even without equipment, and the newline that follows ends
            // the line in both cases.
            if (ElectricalEquipment != null)
                strBuilder.Append(ElectricalEquipment);

            strBuilder.Append(Environment.NewLine);

            // A null condition leaves the label followed by an empty value. Otherwise the text is
            // lowercased with the current culture.
            strBuilder.AppendLine(
                string.Format("Условие пуска: {0}",
                              TriggerCondition != null
                                  ? TriggerCondition.ToLower(CultureInfo.CurrentCulture)
                                  : string.Empty));
            
            strBuilder.Append("Дата и время пуска: ");
            strBuilder.AppendLine(ImosTriggerDt.ToShortString());

            // Settings has no label of its own and is skipped entirely when null or empty.
            if (!string.IsNullOrEmpty(Settings))
                strBuilder.AppendLine(Settings);

            strBuilder.AppendLine("Фазные напряжения и токи (предаварийный режим)");

            // The constructor creates these lists, but the public setters can replace them with
            // null, hence the checks. Each heading is printed even when its list is null or empty.
            if (PreFailurePhasors != null)
            {
                foreach (Phasor ph in PreFailurePhasors)
                    strBuilder.AppendLine(ph.ToString());
            }

            strBuilder.AppendLine("Симметричные составляющие токов и напряжений (предаварийный режим)");

            if (PreFailureSymmetricalComponents != null)
            {
                foreach (Phasor ph in PreFailureSymmetricalComponents)
                    strBuilder.AppendLine(ph.ToString());
            }

            strBuilder.AppendLine("Фазные напряжения и токи (аварийный режим)");

            if (FailurePhasors != null)
            {
                foreach (Phasor ph in FailurePhasors)
                    strBuilder.AppendLine(ph.ToString());
            }

            strBuilder.AppendLine("Симметричные составляющие токов и напряжений (аварийный режим)");
            if (FailureSymmetricalComponents != null)
            {
                foreach (Phasor ph in FailureSymmetricalComponents)
                    strBuilder.AppendLine(ph.ToString());
            }


            strBuilder.AppendLine("Экстремальные значения тока и напряжения");
            // Append, not AppendLine, is used here, so no line break is added after the
            // extreme-values text.
            if (ExtremeCurrentVoltage != null)
                strBuilder.Append(ExtremeCurrentVoltage);


            //результаты АПВ - по текущему критерию, то есть 1, 2, 3 или 4
            string apvSuccessName = GetApvSuccessName(ElectricalEquipment, TriggerImos.Index);
            // A null name, from missing equipment or an Index matching none of the four fields,
            // leaves the whole АПВ block out of the report.
            if (!string.IsNullOrEmpty(apvSuccessName))
            {
                strBuilder.AppendLine("Результаты об АПВ");

                strBuilder.Append("Наименование ЛЭП: ");
                if (ElectricalEquipment != null)
                    strBuilder.AppendLine(ElectricalEquipment.ToString());
                strBuilder.Append("Дата и время АПВ: ");
                strBuilder.AppendLine(ApvDt.ToShortString());

                strBuilder.Append("Успешность АПВ: ");
                strBuilder.AppendLine(apvSuccessName);

                strBuilder.Append("Длительность бестоковой паузы: ");
                // N2 with InvariantCulture gives two decimals, a dot and comma grouping: 1234.5
                // becomes "1,234.50c.", and a missing value prints "-".
                strBuilder.AppendLine(WithoutCurrentPauseDuration.HasValue
                                          ? WithoutCurrentPauseDuration.Value.ToString("N2", CultureInfo.InvariantCulture) + "c."
                                          : "-");

                strBuilder.AppendLine("Фазные напряжения и токи (в момент времени АПВ):");

                // This block prints the same FailurePhasors and FailureSymmetricalComponents lists
                // as the failure sections above, so their lines appear twice in the report.
                if (FailurePhasors != null)
                {
                    foreach (Phasor ph in FailurePhasors)
                        strBuilder.AppendLine(ph.ToString());
                }

                strBuilder.AppendLine("Симметричные составляющие токов и напряжений (в момент времени АПВ):");
                if (FailureSymmetricalComponents != null)
                {
                    foreach (Phasor ph in FailureSymmetricalComponents)
                        strBuilder.AppendLine(ph.ToString());
                }

                strBuilder.AppendLine("Перечень дискретных сигналов изменивших своё состояние при АПВ:");

                // The constructor does not create this array, so it stays null until it is
                // assigned.
                if (ApvChangedImoses != null)
                {
                    foreach (ChangedImos ch in ApvChangedImoses)
                        strBuilder.AppendLine(ch.ToString());
                }
            }

            return strBuilder.ToString();
        }

        /// <summary>
        /// The four fields are compared in a fixed order and the first match wins. With
        /// HdrSuccessfulOapv = 2, HdrSuccessfulTapv = 2 and index 2, the successful Oapv resource
        /// name is returned.
        /// </summary>
        private string GetApvSuccessName(CZGLib.CZG2.Comtrade.Equipment equipment, int index)
        {
            if (equipment == null) return null;

            if (equipment.HdrSuccessfulOapv == index)
            {
                return Resources.RowNameSuccessfulOapv;
            }
            if (equipment.HdrUnsuccessfulOapv == index)
            {
                return Resources.RowNameUnsuccessfulOapv;
            }
            if (equipment.HdrSuccessfulTapv == index)
            {
                return Resources.RowNameSuccessfulTapv;
            }
            if (equipment.HdrUnsuccessfulTapv == index)
            {
                return Resources.RowNameUnsuccessfulTapv;
            }

            return null;
        }

        /// <summary>Определяет номер цепи выключателя считывался ли для номера цепи выключателя параметр в конфигурации
        /// </summary>
        public bool HasConfiguredToApv()
        {
            // Gives false when there is no equipment. Otherwise the answer comes from the
            // equipment for the trigger signal's Index.
            return
                ElectricalEquipment != null && ElectricalEquipment.IsImosNumberConfiguredToApv(TriggerImos.Index);
        }

        /// <summary>
        /// Описание характеристик электрооборудования
        /// </summary>
        public CZGLib.CZG2.Comtrade.Equipment ElectricalEquipment { get; set; }

        public string TriggerCondition { get; set; }

        public Timestamp ImosTriggerDt { get; set; }

        public string Settings { get; set; }

        public CZGLib.CZG2.Matrix.CzgImos2 TriggerImos { get; set; }

        /// <summary>
        /// Время пуска относительно начала осциллограммы
        /// </summary>
        public decimal? TimeFromStart { get; set; }

        public List<Phasor> PreFailurePhasors { get; set; }

        public List<Phasor> PreFailureSymmetricalComponents { get; set; }

        public List<Phasor> FailurePhasors { get; set; }

        public List<Phasor> FailureSymmetricalComponents { get; set; }

        /// <summary>
        /// Only the four phasor lists start as empty lists. The other reference properties start as
        /// null and the decimal? properties start without a value, which is why ToString checks
        /// them.
        /// </summary>
        public ImosInfo()
        {
            this.PreFailurePhasors = new List<Phasor>();
            this.PreFailureSymmetricalComponents = new List<Phasor>();
            this.FailurePhasors = new List<Phasor>();
            this.FailureSymmetricalComponents = new List<Phasor>();
        }

        public ExtremeValuesInfo ExtremeCurrentVoltage { get; set; }

        public Timestamp ApvDt { get; set; }

        public decimal? WithoutCurrentPauseDuration { get; set; }

        /// <summary>
        /// ToString prints each element of this array through its own ToString, one per line.
        /// </summary>
        public ChangedImos[] ApvChangedImoses { get; set; }
    }
}
