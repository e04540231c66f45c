namespace Melrevio.CZGLib.CZG2 {
        /// <summary>
        /// Источник управления группой выключателем
        /// </summary>
        public enum CzgSwitchGroupSourceMode { None = 0x00, ECK = 0x01, Imos = 0x02, DecoderSignal = 0x03, Button = 0x04 }
}
