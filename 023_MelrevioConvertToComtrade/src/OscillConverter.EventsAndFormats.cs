namespace Melrevio.ConvertToComtrade
{
    using System;

    /// <summary>
    /// Событие об окончании конвертирования
    /// </summary>
    /// <param name="e">Параметры окончания конвертирования</param>
    public delegate void ConvertCompleteEventHandler(ConvertCompleteEventArgs e);

    /// <summary>
    /// Событие для обновления прогресс-бара
    /// </summary>
    /// <param name="sender">Источник события</param>
    /// <param name="e">Параметры прогресса</param>
    public delegate void ProgressUpdateEventHandler(object sender, ProgressUpdateEventArgs e);

    /// <summary>
    /// Сопоставление конфигурационных фалов и Формата Melrevio ConfigVersion в выходном файле
    /// </summary>
    [Flags]
    enum OscConfigFile
    {
        /// <summary>
        /// Flags values: each input file kind has its own bit, so several kinds combine, e.g. Czg |
        /// Lzg = 5.
        /// </summary>
        None,
        Czg = 1,
        Dzg = 2,
        Lzg = 4, 
    }

    /// <summary>
    /// Chooses the output layout: the separate cfg, dat, hdr and inf files, or a single cff file.
    /// </summary>
    public enum OscFileFormat
    {
        CfgDatHdrInf,
        Cff
    }
}
