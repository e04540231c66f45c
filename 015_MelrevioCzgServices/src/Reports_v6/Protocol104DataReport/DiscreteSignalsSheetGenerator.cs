/*
 * Fills the discrete signals sheet with an ASDU caption in cell A3, then a table of single
 * signals. Next comes a merged heading row copied from a group template, followed by the output
 * circuits of each digital block. Information numbers advance for every signal or circuit that is
 * considered, whether written or skipped. The event column also counts skipped registration
 * events. Rows are written at offsets below a named template row, and that row is deleted at the
 * end. The caption uses whatever value the static asduAddress holds when Perform runs.
 */
using System.Linq;
using Melrevio.CzgServices.Reports;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.LZG2.Blocks;
using Microsoft.Office.Interop.Excel;
using Range = Microsoft.Office.Interop.Excel.Range;
using Melrevio.CzgServices.Properties;

namespace Melrevio.CzgServices.Reports_v6.Protocol104DataReport
{
	class DiscreteSignalsSheetGenerator : ExcelReportSheetGenerator<DiscreteSignalsSheetModel>
	{
		public static string asduAddress;
		public override void Perform(Worksheet worksheet, DiscreteSignalsSheetModel sheetModel)
		{
			int inf = sheetModel.VerCore7100 ? sheetModel.DiscreteSignalBase : sheetModel.StartInfNumber;

			int index = 1;

			int indexEvent = 1;

			Range templateRow = worksheet.GetRange("Discrete_signals.Template_row");

			string asduNomber = string.Format(Properties.Resources.Protocol104DataReportASDUNomber, asduAddress) + System.Environment.NewLine;
			asduNomber += Properties.Resources.Protocol104DataReportASDUNomberDescription;
			worksheet.Cells[3, 1] = asduNomber;

			//Заполнение сигналов(одиночных)
			foreach (CzgImos2 signal in sheetModel.Signals)
			{
				// Signals not sent to the ASU use up an information number but do not advance the
				// event index.
				if (!signal.TransferingToAsu)
				{
					inf++;
					continue;
				}
				if (sheetModel.CzgVersion4503 && sheetModel.SkipEventForReport(signal))
				{
					indexEvent++;
					inf++;
					continue;
				}
				FillLine(worksheet, templateRow, index, indexEvent, signal.Name, inf, sheetModel.GetSignalDescription(signal));

				index++;
				indexEvent++;
				inf++;
			}
			//Вставка шаблона блоков
			Range groupTemplate = worksheet.GetRange("discrete_group2");
			Range row = worksheet.GetRange(1, templateRow.Row + index, 1, 1);
			// The heading row is placed directly after the last signal row and merged across the
			// four columns. The template row is then removed.
			groupTemplate.Copy(row);//Сразу после блока сигналов вставляем строку с блоками.

			row = worksheet.GetRange(1, templateRow.Row + index, 4, 1);
			row.Merge();

			groupTemplate.EntireRow.Delete();

			// Steps past the heading row so that the first circuit lands right below it.
			index++;

			inf = sheetModel.VerCore7100 ? sheetModel.DiscreteSignalBaseOut : sheetModel.StartInfNumberOut;

			//Заполнение блоков
			foreach (CzgDigitalBlock block in sheetModel.OutputBlocks)
			{
				int idx = index;
				int regCount = 0;
				// regCount counts output circuits with registration turned on. It is used only to
				// decide whether the description cells are merged.
				if (sheetModel.CzgVersion4503)
					regCount += block.Circuits.OfType<CzgDigitalOutputBlockCircuit>().Count(c => c.RegistratratorEvent.RegistrationState.GetRegistration());
				foreach (CzgDigitalBlockCircuit circuit in block.Circuits)
				{
					// Input circuits are passed over without using an information number or an
					// event index.
					if (circuit is CzgDigitalInputBlockCircuit) continue;
					bool skip = sheetModel.CzgVersion4503 && (circuit is CzgDigitalOutputBlockCircuit && (sheetModel.CzgVersion4511AndHigher ? !((CzgDigitalOutputBlockCircuit) circuit).RegistratratorEvent.RegistrationState.GetAnyValueTrueJournal() : !((CzgDigitalOutputBlockCircuit) circuit).RegistratratorEvent.RegistrationState.GetRegistration()));
					if (skip)
					{
						indexEvent++;
						inf++;
						continue;
					}
					string desc = string.Empty;
					// Indication modules label every row. Other blocks label only their first
					// written row, as "Name(LzgName)".
					if (block.BlockType == LzgBlockType2.Module_Indication) desc = Properties.Resources.ProtocolData103_104Field_ind;
					else if (idx == index) desc = string.Format("{0}({1})", block.Name, block.LzgName);
					FillLine(worksheet, templateRow, index, indexEvent, circuit.Name, inf, desc);

					index++;
					indexEvent++;
					inf++;
				}
				if (block.BlockType != LzgBlockType2.Module_Indication)
				{
					if ((!sheetModel.CzgVersion4503 || regCount > 0)) worksheet.GetRange(4, templateRow.Row + idx, 1, index - idx).Merge();
				}
			}

			worksheet.GetRange(1, templateRow.Row, 4, index).Cells.Borders.LineStyle = XlLineStyle.xlContinuous;

			templateRow.EntireRow.Delete();
		}

		private static void FillLine(Worksheet sheet, Range templ, int index, int eventIndex, string name, int inf, string desc)
		{
			Range currentRow = sheet.GetRange(1, templ.Row + index, 4, 1);

			sheet.Cells[currentRow.Row, 1] = eventIndex;
			// The leading apostrophe makes Excel store the name as text, so names that look like
			// numbers are not converted.
			sheet.Cells[currentRow.Row, 2] = "'" + name;
			sheet.Cells[currentRow.Row, 3] = inf;
			sheet.Cells[currentRow.Row, 4] = desc;
		}
	}
}
