using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CzgServices.DocxGenerator;

namespace Melrevio.CzgServices.Reports
{
    // Helpers the settings report's tables call.
    public partial class DocxSettingReportCreator : DocxCreator
    {
        /// <summary>
        /// Таблица коэффициентов АЦП: одна строка на кусок (метка и коэффициенты), заголовок - по первому куску.
        /// </summary>
        private TableBlock GetChunksTableBlock(IEnumerable<CzgAdcChunk> chunks, Func<CzgAdcChunk, string> title)
        {
            var list = chunks.ToList();
            return new TableBlock(list.Count > 0 ? title(list[0]) : string.Empty,
                                  list.Select(chunk => new[] { chunk.Tag }.Concat(chunk.Coefficients.Select(c => c.ToString("F4", CultureInfo.InvariantCulture)))).ToList());
        }

        /// <summary>
        /// Число значащих бит маски описания с номером index (все описания выходов - 64-битные слова).
        /// </summary>
        private static int GetMaskLength(int index)
        {
            return index >= 0 ? 64 : 0;
        }

        /// <summary>
        /// Значение, обрезанное до длины маски описания с номером index.
        /// </summary>
        private static ulong u64Mask(ulong value, int index)
        {
            var length = GetMaskLength(index);
            return length >= 64 ? value : value & ((1UL << length) - 1);
        }

        /// <summary>
        /// Строка таблицы времён выходного блока: номер, имя цепи, время возврата в мс.
        /// </summary>
        private static IEnumerable<string> FormTableRowInfo(CzgRelayBlockCircuit circuit, int rowNumber)
        {
            return new[] { rowNumber.ToString(), circuit.Name, circuit.ReturnDt.TotalMilliseconds.ToString(CultureInfo.InvariantCulture) };
        }
    }

    /// <summary>
    /// Постоянные панели индикации для таблиц матрицы отчёта уставок.
    /// </summary>
    internal static class Constants
    {
        /// <summary>Число постоянных (не групповых) строк панели индикации.</summary>
        public const int IndicationPanelSignalsCount = 4;

        /// <summary>Число сигналов в группе строк панели.</summary>
        public const int GroupSignalCount = 16;
    }

    internal static class DocxSettingReportStringExtension
    {
        /// <summary>
        /// Строка в кодировке конфигурации: символы, которых в ней нет, заменяются так, как их запишет терминал.
        /// </summary>
        public static string EncodeStr(this string value, Encoding encoding)
        {
            return encoding == null ? value : encoding.GetString(encoding.GetBytes(value));
        }
    }
}
