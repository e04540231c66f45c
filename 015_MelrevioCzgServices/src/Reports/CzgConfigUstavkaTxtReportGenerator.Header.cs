/*
 * Writes a plain-text report for a .czg configuration into a file. GenerateReport2 overwrites the
 * file, writes a header and then passes the open writer to another GenerateReport2 overload that
 * writes the rest. AppendOffCircuits draws a two-column ASCII table, sizing each column to fit its
 * widest cell or header.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Melrevio.CZGLib;
using Melrevio.CZGLib.LZG2.Memory;
using Melrevio.CzgServices.Properties;
using System.IO;
using Melrevio.CZGLib.CZG2;

namespace Melrevio.CzgServices.Reports
{
	/// <summary>
	/// Класс каталога уставок для конфигурации .czg
	/// </summary>
	public partial class CzgConfigUstavkaTxtReportGenerator
	{
		#region Свойства

		/// <summary>
		/// Псевдоним приложения
		/// </summary>
		public string ApplicationName { get; set; }

		/// <summary>
		/// Версия приложения
		/// </summary>
		public string ApplicationVersion { get; set; }
		#endregion

		void AppendOffCircuits(TextWriter textWriter, IList<IList<string>> offCircuitsData)
		{
			if (textWriter == null) throw new NullReferenceException("textWriter");
			if (offCircuitsData == null) throw new NullReferenceException("config");

			textWriter.WriteLine();
			textWriter.WriteLine(Resources.Melrevio_ARM_ReportStrOffCircuit);
			textWriter.WriteLine();
			// The width of column i is the larger of its longest cell and its header, both
			// measured by GetStringLength.
			var offCircuitsPadSizes = Enumerable.Range(0, offCircuitsData[0].Count).Select(i => Math.Max(offCircuitsData.Max(rows => i < rows.Count ? GetStringLength(rows[i]) : 0), GetStringLength(new[] { "#", Resources.Melrevio_ARM_ReportStr16 }[i]))).ToList();
			// Each segment is "+" padded with dashes to width+1, so widths 3 and 10 give
			// "+---+----------+".
			string offCircuitsSeparator = "+".PadRight(offCircuitsPadSizes[0] + 1, '-') + "+".PadRight(offCircuitsPadSizes[1] + 1, '-') + "+";
			textWriter.WriteLine(offCircuitsSeparator);
			textWriter.WriteLine("|" + "#".PadRight(offCircuitsPadSizes[0], ' ') + "|" + Resources.Melrevio_ARM_ReportStr16.PadRight(offCircuitsPadSizes[1], ' ') + "|");
			textWriter.WriteLine(offCircuitsSeparator);
			for (var i = 0; i < offCircuitsData.Count; i++)
			{
				textWriter.Write("|");
				var k = 0;
				foreach (var str in offCircuitsData[i])
					textWriter.Write((str ?? string.Empty).PadRight(offCircuitsPadSizes[k++], ' ') + "|");
				textWriter.WriteLine();
				textWriter.WriteLine(offCircuitsSeparator);
			}
			textWriter.WriteLine();
		}

		public void GenerateReport2(CzgConfig2 config, string fileName, int groupIndex = 0)
		{
			if (config == null) throw new ArgumentNullException("config");
			if (string.IsNullOrEmpty(fileName)) throw new ArgumentNullException("fileName");
			// An existing file is overwritten. The text is UTF-8 without a byte-order mark when
			// IsUtf8 is set, otherwise the system default code page.
			using (TextWriter textWriter = new StreamWriter(fileName, false, config.IsUtf8 ? new UTF8Encoding() as Encoding : Encoding.Default))
			{
				// Uses the local time, and the invariant culture keeps the date format independent
				// of regional settings.
				textWriter.WriteLine(DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture));
				foreach (var pair in config.GetClientReport())
					textWriter.WriteLine("{0}: {1}", pair.Key, pair.Value);
				textWriter.WriteLine("{0}: {1}", ApplicationName, ApplicationVersion);
				
				if (config.Versions[CZGLib.CZG.Version.CZGVersionType.CZG] >= (CZGLib.CZG.Version.CZGVersion)"4.0.3.0")
					textWriter.WriteLine(string.Format(Resources.Melrevio_ARM_ReportStr57, config.User.OwnerUser.AppName, config.User.OwnerUser.AppVersion, config.User.OwnerUser.UserName));

				// Passes a null hardware list and true to the overload, which writes the rest of
				// the report into the same writer.
				GenerateReport2(textWriter, config, (IList<BlockHardwareConfigurationData>)null, true, groupIndex);
			}
		}
	}
}
