/*
 * Describes one analog channel and renders it as a single comma-separated configuration line:
 * callers fill the properties, then GetInfo writes them in the fixed order of the template.
 */
using System.Globalization;

namespace ToolsAndServices
{
    /// <summary>
    /// определяет декстриптор, который имеет вход для аналоговых данных
    /// формат, в котором должно быть представлено описание:
    /// An, ch_id, ph, ccbm, uu, a, b, skew, min, max, primary, secondary, PS
    /// </summary>
    public class AnalogChannelDescription
    {
        /// <summary>
        /// Thirteen slots, one per property in declaration order, so GetInfo must pass all thirteen
        /// in that order; passing fewer makes string.Format throw FormatException.
        /// </summary>
        private const string template = "{0},{1},{2},{3},{4},{5},{6},{7},{8},{9},{10},{11},{12}";

        public int ChannelNum { get; set; }              // номер канала в конфигурации -> An

        public string ChannelID { get; set; }            // ch_id — имя канала не более 64 байтов с разделителями ASCII 

        public string Phase { get; set; }                // ph — фаза канала не более двух байтов с разделителями ASCII

        public string CircuitComponent { get; set; }     // ccbm — узел, подсхема или объект конфигурации аналогового канала, не более 64 байтов с разделителями ASCII

        public string Unit { get; set; }                 // uu — наименование, не более 20 байтов с разделителями ASCII

        public float Multiplier { get; set; }            // множитель a;
        public float Offset { get; set; }                // смещение b;
        public int Skew { get; set; }               // skew — смещение (не более 0.001 для текущей версии. Более 0.001 — ошибка) во времени относительно времени выборки

        public float Min { get; set; }                   // min — минимальное значение
        public float Max { get; set; }                   // max — максимальное

        public float Primary { get; set; }               // primary — значения первичной масштабной величины
        public float Secondary { get; set; }             // secondary — значение вторичной масштабной величины
        public bool IsSecondaryScalingIdent { get; set; }// PS -> Поле идентифицирует, используются ли первичная или вторичная масштабные величины. PS = 'P' или 'p' означает, что первичные 

        /// <summary>
        /// These defaults let GetInfo run with no nulls. With nothing else set it yields
        /// "1,,,,,1,0,0,0,0,1,1,S".
        /// </summary>
        public AnalogChannelDescription()
    {
            ChannelNum = 1;
            ChannelID = Phase = CircuitComponent = Unit = string.Empty;
            Multiplier = 1;
            Offset = 0;
            Skew = 0;               // 0 по умолчанию
            Min = 0;
            Max = 0;
            Primary = 1;            // 1 по умолчанию
            Secondary = 1;           // 1 по умолчанию
            IsSecondaryScalingIdent = true;

        }
        public string GetInfo()
        {
            // InvariantCulture keeps a period as the decimal mark, so a multiplier of 0.5 prints
            // as "0.5" and not "0,5", which would add a field. Nothing is escaped, so a comma
            // inside a text property also splits its field. The last slot is "S" when
            // IsSecondaryScalingIdent is true and "P" otherwise.
            return  string.Format(CultureInfo.InvariantCulture, template, 
                ChannelNum,
                ChannelID,
                Phase,
                CircuitComponent,
                Unit,
                Multiplier,
                Offset,
                Skew,
                Min,
                Max,
                Primary,
                Secondary,
                IsSecondaryScalingIdent ? "S" : "P");              
        }

    }
}
