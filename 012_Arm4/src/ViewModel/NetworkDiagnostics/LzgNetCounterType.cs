namespace Arm4.ViewModel.NetworkDiagnostics
{
    /// <summary>
    /// Тип значения счётчика протокола: ключ типа (LzgProgramProtocolCounterType.Key, номер записи
    /// раздела Counter_Types LZG, с 1) в порядке, в котором типы разбирают окна диагностики сети.
    /// </summary>
    internal static class LzgNetCounterType
    {
        public const int UInt = 1;
        public const int Int = 2;
        public const int ULong = 3;
        public const int Long = 4;
        public const int Float = 5;
        /// <summary>Дата и время в BCD.</summary>
        public const int Date = 6;
        /// <summary>Число отсчётов ЦСП.</summary>
        public const int Time = 7;
        public const int IpAddress = 8;
        public const int Boolean = 9;
        public const int DateTime = 10;
        public const int Hex = 11;
        public const int String = 12;
    }
}

namespace Arm4.ViewModel.NetworkDiagnostics
{
    /// <summary>
    /// Ключи типов счётчиков ЦП SV, значения которых разбираются отдельно (после общих типов LzgNetCounterType;
    /// 13 - тип канала потока измерений, CzgFeaturesSv.IndexOfFlowMeasurementsChanelType).
    /// </summary>
    internal static class CzgProtocolCounterTypes
    {
        public const int CmpSvMacAddressDest = 14;
    }

    /// <summary>Дополнительный разбор данных счётчика SV (LzgSvProtocolCounter.AdditionalParseDataInfo, 0 - нет).</summary>
    internal static class AddiotionalParseCounterData
    {
        public const int None = 0;
        /// <summary>Общий перевод значения пропускается, значение разбирается только своим разбором.</summary>
        public const int Skip = 1;
    }
}
