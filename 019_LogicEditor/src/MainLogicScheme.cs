/*
 * Extends the core logic scheme with loading from LSF files, compilation to DSP text and
 * buffer-capacity checks. LoadLSFScheme replaces the element list with a converted, grid-aligned
 * copy and writes the file's buffer addresses into application settings. CompileLogicScheme picks
 * a logic buffer layout, keeps it in a field, runs the version-specific compiler and formatter,
 * and packs the results into a LogicCompileResult. CheckBuffersOverflow reads that stored layout,
 * so it is called only from compilation after the field is set, and it reports overflows in one
 * warning box.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.LZG2;
using Melrevio.Common;
using Syrotec.AltFXtension;
using LogicEditor.Classes;
using LogicEditor.Properties;
using Melrevio.CZGLib;
namespace LogicEditor {
	[Serializable]
	public class MainLogicScheme : MainLogicSchemeCore {
		/// <summary>
		/// Line-count limit for the universal DSP-2181 format; above it the scheme is recompiled
		/// without protection output addresses.
		/// </summary>
		private const int Adsp2181MaxLogicSize = 1800;
		/// <summary>
		/// Buffer layout chosen by the last CompileLogicScheme call; it stays null until the first
		/// call, and CheckBuffersOverflow reads it.
		/// </summary>
		private LzgListLogicBuffers _lzgLogicBuffers;


		/// <summary>
		/// Смещение буфера DT
		/// </summary>
		public int DTBufferOffset => LogicSchemeVersion == LogicSchemeVersion.DSP_2181 ? 16 : Settings.Default.DTBufferOffset;

		/// <summary>
		/// Null until a compilation has run.
		/// </summary>
		public LzgListLogicBuffers LzgLogicBuffers => _lzgLogicBuffers;

		/// <summary>
		/// Загрузка схемы в АЛС32 из файла LSF
		/// </summary>
		/// <param name="fileName"></param>
		public void LoadLSFScheme(string fileName) {
			// A missing path or file fails before any elements are touched, so the current scheme
			// stays intact.
			if (fileName == null)
				throw new ArgumentNullException(nameof(fileName));
			if (!File.Exists(fileName))
				throw new FileNotFoundException();

			var converter = new ConvertorClass();
			converter.LoadLSF(fileName);

			// The converted scheme replaces every current element; complex line IDs for the copy
			// come from GenerateComplexLineID.
			var scheme = converter.ConvertScheme(converter.Scheme, true);
			Elements.Clear();
			Elements.AddRange(GetLinkedElementsCopy(scheme, GenerateComplexLineID));

			// Every loaded element is aligned to the page grid.
			foreach (var el in Elements)
				el.AlignToGrid(AlignKind.Page);

			// The seven LSF buffer addresses overwrite the settings in this order: input, output,
			// DT input, DT output, temp, reception chain and matrix buffers.
			Settings.Default.InputBuffer = converter.Scheme.LSFOption.AddressBuffer1;
			Settings.Default.OutputBuffer = converter.Scheme.LSFOption.AddressBuffer2;
			Settings.Default.InputBufferDT = converter.Scheme.LSFOption.AddressBuffer3;
			Settings.Default.OutputBufferDT = converter.Scheme.LSFOption.AddressBuffer4;
			Settings.Default.TempBuffer = converter.Scheme.LSFOption.AddressBuffer5;
			Settings.Default.RecChainBuffer = converter.Scheme.LSFOption.AddressBuffer6;
			Settings.Default.MatrixBuffer = converter.Scheme.LSFOption.AddressBuffer7;
		}

		/// <summary>
		/// Компиляция схемы логики
		/// </summary>
		/// <param name="compileToLogFile">Не используется</param>
		/// <param name="czgConfig2">блок конфигурации из CZG, содержит диапазоны размеров буферов логики(ЖЛ, РЛ)</param>
		/// <param name="checkBuffersOverflow">Проверка наличия переполнения буферов</param>
		/// <returns>Результат компиляции</returns>
		public LogicCompileResult CompileLogicScheme(bool compileToLogFile, CzgConfig2 czgConfig2 = null, bool checkBuffersOverflow = false) {
			// A CZG config supplies the layout directly; without one a default layout is built,
			// and its sub-buffer sizes are overwritten from the JSON kept in settings.
			_lzgLogicBuffers = czgConfig2?.LZGConfig.ListLogicBuffers;
			if (_lzgLogicBuffers == null) {
				_lzgLogicBuffers = new LzgListLogicBuffers(null);
				if (!string.IsNullOrEmpty(Settings.Default.LogicBufferSizes)) {
					var savedBuffers = JsonSerializer.ParseObject<List<LogicBuffer>>(Settings.Default.LogicBufferSizes);
					foreach (var savedBuffer in savedBuffers) {
						// Saved buffers whose type has no match in the layout are skipped.
						var lzgBuffer = _lzgLogicBuffers.FirstOrDefault(lbuf => lbuf.LzgLogicBufferType == savedBuffer.BufferType);
						if (lzgBuffer == null)
							continue;
						var subBufferIndex = 0;
						// Sub-buffers are matched by position; saved sizes beyond the layout's
						// count are dropped, e.g. three saved sizes against two sub-buffers set
						// only the first two.
						foreach (var subBuffer in savedBuffer.SubBuffers) {
							if (lzgBuffer.Subbufers != null && lzgBuffer.Subbufers.Count > subBufferIndex)
								lzgBuffer.Subbufers[subBufferIndex].Size = subBuffer.Size;
							subBufferIndex++;
						}
					}
				}
			}

			// Related addresses are used only when the setting is on and compileToLogFile is
			// false.
			var useRelatedAddresses = Settings.Default.UseRelatedAdresses && !compileToLogFile;
			var logicSchemeVersion  = LogicSchemeVersion;
			var schemeCompiler      = LogicSchemeCompilerFactory.CreateLogicSchemeCompiler(logicSchemeVersion);
			if (LogicSchemeVersion == LogicSchemeVersion.DSP_2181_universal) {
				//в универсальном формате выходы защит считаются и записываются всегда
				schemeCompiler.GenerateAddressesForCalculatedProtectOutputs = true;
			}

			var schemeCommpiled       = schemeCompiler.Compile(this, useRelatedAddresses);
			var schemeDspLogicCompiler = LogicSchemeCompilerFactory.CreateCompiledLogicSchemeDspFormatter(logicSchemeVersion);
			// Only the 5.0 formatter receives the LZG config, which is null when no CZG config was
			// given.
			if (schemeDspLogicCompiler is CompiledLogicSchemeDspFormatter_5_0 schemeDspLogicCompiler50)
				schemeDspLogicCompiler50.LzgConfig = czgConfig2?.LZGConfig;
			schemeDspLogicCompiler.UseRelatedAddresses = useRelatedAddresses;
			int errorCount                             = 0;

			int functionCount   = 0;
			int functionCountFl = 0;
			// A flex sender or flex temp address still in buffer group None means connectors were
			// never assigned, so compilation stops here with an exception, before any formatting.
			if (schemeCommpiled.FlexLogicSenders.Any(logicSender => logicSender.From.Group == LogicBufferType.None ||
																logicSender.To.Group == LogicBufferType.None)
				|| schemeCommpiled.TempAddressesFlexLogic.FirstOrDefault(
					tempAddr => tempAddr.BufferCode == LogicBufferType.None) != null)
				throw new LogicSchemeCompilerException(Resources.MainLogicScheme_CompileLogicScheme_В_логике_имеются_неинициализированные_коннекторы__Возможно_не_скомпилирована_жесткая_логика_);

			// Soft limits come from the CZG config; without one they stay null and are passed on
			// as null.
			var hardLogicSectionSizeSoftLimit = czgConfig2?.LZGConfig.LimitsList["Soft_LogicSectionSize"];
			var hardLogicSectionsSoftLimit    = czgConfig2?.LZGConfig.LimitsList["Soft_HardLogicSections"];
			var flexLogicSectionsSoftLimit    = czgConfig2?.LZGConfig.LimitsList["Soft_FlexLogicSections"];

			// Hard logic is formatted only when enabled, otherwise it is an empty string. Both
			// formatting calls add to the shared errorCount, while hard and flex function counts
			// are kept apart and summed into the result.
			string dspFormatLogic = EnabledHardLogic ? schemeDspLogicCompiler.GetDspLogic(schemeCommpiled, schemeCommpiled.Functions, DTBufferOffset, ref errorCount, ref functionCount, hardLogicSectionsSoftLimit,
								hardLogicSectionSizeSoftLimit) : string.Empty;
			string dspFormattedFlexLogic = schemeDspLogicCompiler.GetDspLogic(schemeCommpiled, schemeCommpiled.FunctionsFlexLogic, DTBufferOffset, ref errorCount, ref functionCountFl, flexLogicSectionsSoftLimit, hardLogicSectionSizeSoftLimit);
			// Size is the combined line count of hard and flex logic.
			int dspLogicSize                    = GetCompiledLogicSize(dspFormatLogic) + GetCompiledLogicSize(dspFormattedFlexLogic);
			int previousLogicSize               = dspLogicSize;
			// Only in the universal format above 1800 lines, e.g. 1700 hard plus 200 flex lines.
			// The recompile formats hard logic alone with no soft limits, LogicSize then holds
			// only its line count, and the flex text from the first pass is kept.
			if (LogicSchemeVersion == LogicSchemeVersion.DSP_2181_universal && dspLogicSize > Adsp2181MaxLogicSize) {
				//При превышении 1800 и при наличии генерации выходов защит, происходит пересоздание схемы, при этом выходы защит не генерируютчя
				schemeCompiler.GenerateAddressesForCalculatedProtectOutputs = false;
				schemeCommpiled                                                                                    = schemeCompiler.Compile(this, useRelatedAddresses);
				dspFormatLogic                                                                                     = schemeDspLogicCompiler.GetDspLogic(schemeCommpiled, schemeCommpiled.Functions, DTBufferOffset, ref errorCount, ref functionCount, null, null);
				dspLogicSize = GetCompiledLogicSize(dspFormatLogic);
			}
			// Both maps come from the final compiled scheme: false selects hard logic, true
			// selects flex logic.
			string dspTempAddressesMap = schemeDspLogicCompiler.GetTempAddressesMap(schemeCommpiled, ref errorCount, false);
			string dspTempAddressesFlexMap = schemeDspLogicCompiler.GetTempAddressesMap(schemeCommpiled, ref errorCount, true);


			var res = new LogicCompileResult() {
												   GenerateAddressesForCalculatedProtectOutputs = schemeCompiler.GenerateAddressesForCalculatedProtectOutputs,
												   LogicSize                                    = dspLogicSize,
												   PreviousLogicSize                            = previousLogicSize,
												   DspFormattedLogic                            = dspFormatLogic,
												   ErrorCount                                   = errorCount,
												   FunctionCount                                = functionCount + functionCountFl,
												   CompiledLogic                                = schemeCommpiled,
												   TempAddressMap                               = dspTempAddressesMap,
												   TempAddressFlexMap                           = dspTempAddressesFlexMap,
												   DspFormattedFlexLogic                        = dspFormattedFlexLogic
											   };

			// The check runs only on request and only for versions strictly between
			// DSP_2181_universal and DSP_2181_v400_01 in enum order.
			if (checkBuffersOverflow && LogicSchemeVersion > LogicSchemeVersion.DSP_2181_universal &&
				this.LogicSchemeVersion < LogicSchemeVersion.DSP_2181_v400_01)
				CheckBuffersOverflow(res);
			return res;
		}

		/// <summary>
		/// Counts the lines of the formatted text and subtracts two; e.g. five lines give 3, and an
		/// empty string gives -2.
		/// </summary>
		private static int GetCompiledLogicSize(string dspLogic) {
			int compiledLogicSize = 0;
			using (var sr = new StringReader(dspLogic)) {
				while (sr.ReadLine() != null)
					compiledLogicSize++;
			};

			return compiledLogicSize - 2;
		}

		/// <summary>
		/// Counts all elements, subsystems included, weights each kind by the words it uses, and
		/// compares the totals with sizes from _lzgLogicBuffers. Each overflow appends one
		/// formatted line to a single string, which is shown at the end.
		/// </summary>
		private void CheckBuffersOverflow(LogicCompileResult compileResult) {
			var sb       = string.Empty;
			var allElems = GetElementsWithSubsystemElements();
			var regLinings      = allElems.OfType<ProgramLining>().ToList();
            // Non-flex elements go to the regular buffers; the ProgramLining, ReceptionChain and
            // BaseOutImpulseTrigger lists are not filtered by IsFlex.
            var regDt           = allElems.OfType<DTElement>().Where(elem => !elem.IsFlex).ToList();
			var regCounters     = allElems.OfType<CounterElement>().Where(elem => !elem.IsFlex).ToList();
			var regConstants    = allElems.OfType<MonostableConstantBase>().Where(elem => !elem.IsFlex).ToList();
			var regPulseGens    = allElems.OfType<PulseGenerator>().Where(elem => !elem.IsFlex).ToList();
			var regRom          = allElems.OfType<ChRom>().Where(elem => !elem.IsFlex).ToList();
			var regRecChains    = allElems.OfType<ReceptionChain>().ToList();
			var regTriggers     = allElems.OfType<BaseOutImpulseTrigger>().ToList();
			var regProgramLinks = regLinings.Count;
			var regProgramLinksBufSettingSize = _lzgLogicBuffers.GetProgramLiningSizeInLogicSettingsBuffer();
			// One settings word holds 16 linings, so the count is compared with size * 16 and the
			// needed size is rounded up: 33 linings need 3 words.
			if (regProgramLinks > regProgramLinksBufSettingSize * 16) {
				var requiredSize = regProgramLinks / 16;
				if (regProgramLinks % 16 > 0)
					requiredSize++;
				sb += string.Format(Resources.LogicSchemeEditor_CheckBuffersOverflow_, Resources.LogicSchemeEditor_CheckBuffersOverflow_буфер_уставок_программных_накладок, requiredSize, regProgramLinksBufSettingSize);
			}


			// Setting words per element: 2 per DT, 1 per counter, 2 per constant, 2 per pulse
			// generator and 7 per ROM element; e.g. 3 DTs and 1 ROM need 13.
			var regElemSettingsSize = regDt.Count * 2
									  + regCounters.Count + regConstants.Count * 2 + regPulseGens.Count * 2 + regRom.Count * 7;
			var regElemsBufSettingSize = _lzgLogicBuffers.GetElementsSizeInLogicSettingsBuffer();
			if (regElemSettingsSize > regElemsBufSettingSize) {
				sb += string.Format(Resources.LogicSchemeEditor_CheckBuffersOverflow_, Resources.LogicSchemeEditor_CheckBuffersOverflow_буфер_уставок_логических_элементов, regElemSettingsSize, regElemsBufSettingSize);
			}


			// Hard and flex temp addresses are checked together at 16 per word, rounded up the
			// same way.
			var containTempElemsCount = compileResult.CompiledLogic.TempAddresses.Count + compileResult.CompiledLogic.TempAddressesFlexLogic.Count;
			var tempSize      = _lzgLogicBuffers.GetTempSizeInTempLogicBuffer();
			if (containTempElemsCount > tempSize * 16) {
				var requiredSize = containTempElemsCount / 16;
				if (containTempElemsCount % 16 > 0)
					requiredSize++;
				sb += string.Format(Resources.LogicSchemeEditor_CheckBuffersOverflow_, Resources.LogicSchemeEditor_CheckBuffersOverflow_буфер_временной_логики, requiredSize, tempSize);
			}

			var switchesAndLiningsBufferSize = _lzgLogicBuffers.GetSwitchesAndLiningsSizeInTempLogicBuffer();
			var requiredBufSizeForSwitches = 0;
			// Only the first reception chain of type MatrixOutput counts, with one bit per output;
			// without one the demand is zero.
			var relSwitch = regRecChains.FirstOrDefault(x => x.ReceptionChainElement == ReceptionChainElementType.MatrixOutput);
			if (relSwitch != null) {
				requiredBufSizeForSwitches = relSwitch.Outputs.Count;
			}
			// Switches and linings each get half of the shared buffer, so the limit is size * 16 /
			// 2 bits and the message reports size / 2; a size of 4 allows 32 outputs.
			if (requiredBufSizeForSwitches > switchesAndLiningsBufferSize * 16 / 2) {
				var requiredSize = requiredBufSizeForSwitches / 16;
				if (requiredBufSizeForSwitches % 16 > 0)
					requiredSize++;
				sb += string.Format(Resources.LogicSchemeEditor_CheckBuffersOverflow_, Resources.LogicSchemeEditor_CheckBuffersOverflow_временный_буфер_ресурса_выключателей, requiredSize, switchesAndLiningsBufferSize / 2);
			}

			// Linings are checked against the other half, using the same lining count as the
			// settings check.
			var requiredBufSizeForLinings = regProgramLinks;
			if (requiredBufSizeForLinings > switchesAndLiningsBufferSize * 16 / 2) {
				var requiredSize = requiredBufSizeForLinings / 16;
				if (requiredBufSizeForLinings % 16 > 0)
					requiredSize++;
				sb += string.Format(Resources.LogicSchemeEditor_CheckBuffersOverflow_, Resources.LogicSchemeEditor_CheckBuffersOverflow_временный_буфер_программных_накладок, requiredSize, switchesAndLiningsBufferSize / 2);
			}

			// Temp words per element: 2 per DT, 2 per counter, 3 per constant, and 1 each per
			// pulse generator, ROM element and trigger.
			var regElemTempSize = regDt.Count * 2 + regCounters.Count * 2 + regConstants.Count * 3 + regPulseGens.Count + regRom.Count +
								regTriggers.Count ;
			var buferElemsTempSize = _lzgLogicBuffers.GetElementsSizeInTempLogicBuffer();
			if (regElemTempSize > buferElemsTempSize) {
				sb += string.Format(Resources.LogicSchemeEditor_CheckBuffersOverflow_, Resources.LogicSchemeEditor_CheckBuffersOverflow_временный_буфер_логических_элементов, regElemTempSize, buferElemsTempSize);
			}

			// Flex elements use the same weights against the flex settings and flex temp buffers;
			// here the message names the buffer by its enum value.
			var flexElems     = GetElementsWithSubsystemElements().Where(elem => elem.IsFlex);
			var flexDtcs      = flexElems.OfType<DTElement>().ToList();
			var flexCounters  = flexElems.OfType<CounterElement>().ToList();
			var flexConstants = flexElems.OfType<MonostableConstantBase>().ToList();
			var flexPulseGens = flexElems.OfType<PulseGenerator>().ToList();
			var flexRom       = flexElems.OfType<ChRom>().ToList();
            var flexTriggers = flexElems.OfType<BaseOutImpulseTrigger>().ToList();

			var flexSettingSize = flexDtcs.Count * 2 + flexCounters.Count + flexConstants.Count * 2 + flexPulseGens.Count * 2 + flexRom.Count * 7;
			var bufFlexSettingsSize = _lzgLogicBuffers.GetElementsSizeInFlexLogicSettingsBuffer();
			if (flexSettingSize > bufFlexSettingsSize) {
				sb += String.Format(Resources.LogicSchemeEditor_CheckBuffersOverflow_, LzgLogicBufferType.FlexLogicSettings, flexSettingSize, bufFlexSettingsSize);
			}

			var flexElemsTempSize = flexDtcs.Count * 2 + flexCounters.Count * 2 + flexConstants.Count * 3 + flexPulseGens.Count + flexRom.Count +
									flexTriggers.Count;
			var bufFlexElemsTempSize = _lzgLogicBuffers.GetFlexElementsSizeInTempLogicBuffer();
			if (flexElemsTempSize > bufFlexElemsTempSize) {
				sb += String.Format(Resources.LogicSchemeEditor_CheckBuffersOverflow_, LzgLogicBufferType.FlexLogicTempVars, flexElemsTempSize, bufFlexElemsTempSize);
			}

			// Nothing is shown when every check passed.
			if (!sb.Equals(string.Empty))
				MessageBox.Show(sb, Resources.LogicSchemeEditor_CheckBuffersOverflow_Ошибка_переполнения_буфера_, MessageBoxButtons.OK, MessageBoxIcon.Warning);

		}

		/// <summary>
		/// Clears the elements and resets the four cached compiled-logic strings to empty.
		/// </summary>
		public void Uninitializing() {
			Elements.Clear();
			compiledTempAdressFlexMap = compiledDSPFlexLogic = compiledTempAdressMap = compiledDSPLogic = string.Empty;
		}
	}
}
