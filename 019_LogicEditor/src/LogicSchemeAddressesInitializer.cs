/*
 * Assigns a buffer word address and bit mask to every connector of a logic scheme before
 * compilation. The public InitializeAddresses picks the base address of each buffer, clears the
 * old connector addresses and resets the temporary bit counter. The protected overload then groups
 * the elements by type and runs one Init step per group, with temporary addresses last. Each step
 * splits a bit number into a word (number / DspBitNumber) and a bit (number % DspBitNumber), then
 * calls SetBlockConnectorAddress. That call spreads the address along connections, into subschemes
 * and to twin connectors. The temporary connectors found are returned to the caller in a
 * LogicSchemeInitializeAddressesResult.
 */
namespace LogicEditor
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Text.RegularExpressions;
	using System.Windows.Forms;

	using LogicEditor.Graph;
	using LogicEditor.Graph.LogicElements;
	using LogicEditor.Properties;

	internal class LogicSchemeAddressesInitializer
	{
		/// <summary>
		/// Base word addresses of each buffer. In relative mode they are set to zero; otherwise
		/// they are parsed as hex from the application settings. Every Init step adds its element
		/// word and bit offset to one of these.
		/// </summary>
		protected int InputBufferBaseAddr;
		protected int OutputBufferBaseAddr;
		protected int InputBufferBaseAddrDT;
		protected int OutputBufferBaseAddrDT;
		protected int RecChainBufferBaseAddr;
		protected int MatrixBufferBaseAddr;
		protected int PIOBufferBaseAddr;
		protected int UserBufferBaseAddr;
		protected int ConstantBufferBaseAddr;
		/// <summary>
		/// Unlike the other bases, this one moves forward while temporary bits are handed out: it
		/// goes up by one each time _tempBufBitNumber crosses a word boundary.
		/// </summary>
		protected int TempBufferBaseAddr;
		protected int MeasuringOrgansBufferBaseAddr;
		protected int KeyboardEventsBufferBaseAddr;
		protected int ServiceSignalsBufferBaseAddr;
		protected int VirtualReadyBufferBaseAddr;
		protected int ESwitchKeysBufferBaseAddr;
		/// <summary>
		/// Running count of temporary bits handed out in the current pass. The public
		/// InitializeAddresses sets it back to zero before each pass.
		/// </summary>
		protected int _tempBufBitNumber;

		/// <summary>
		/// Начальный адрес буфера списка сигналов, передаваемых в ЦП
		/// </summary>
		protected int SignalsFromCPAddr;

		/// <summary>
		/// Тип буфера процессора.
		/// </summary>
		protected DSPBit dspBit = DSPBit.Bit16;

		/// <summary>
		/// Получить или установить признак генерации адресов для вычисляемых выходов защит.
		/// </summary>
		/// <value>
		/// Признак генерации адресов для вычисляемых выходов защит.
		/// </value>
		public bool GenerateAddressesForCalculatedProtectOutputs { get; set; }

		/// <summary>
		/// Получить или установить тип буфера процессора.
		/// </summary>
		/// <value>
		/// Тип буфера процессора.
		/// </value>
		public DSPBit DSPBit
		{
			get
			{
				return this.dspBit;
			}

			set
			{
				this.dspBit = value;
			}
		}

		/// <summary>
		/// Получить размерность регистра логического узла (16/32)
		/// </summary>
		/// <value>
		/// Размерность регистра логического узла (16/32)
		/// </value>
		public int DspBitNumber
		{
			get
			{
				// The numeric value of the enum is the number of bits per word, and every word/bit
				// split in this class divides by it. An enum value of zero would therefore make
				// those splits throw DivideByZeroException.
				return (int)this.DSPBit;
			}
		}

		/// <summary>
		/// Сбросить все адреса логической схемы
		/// </summary>
		/// <param name="logicScheme">Представление логической схемы</param>
		private static void ResetAddresses(LogicScheme logicScheme)
		{
			// Clears the addresses of the logical elements, their connectors and, one level down,
			// the connectors of their subscheme elements, so that stale addresses from an earlier
			// pass cannot block the new one.
			foreach (var logicalCommonElement in logicScheme.Elements.OfType<LogicalElement>())
			{
				// When hard logic is disabled, only flex elements are cleared; non-flex elements
				// keep their addresses untouched.
				if (!logicScheme.EnabledHardLogic && !logicalCommonElement.IsFlex)
				{
					continue;
				}

				// Union removes duplicates, so a connector listed both as an input and as an
				// output is reset only once.
				foreach (var conn in logicalCommonElement.Inputs.Union(logicalCommonElement.Outputs))
				{
					conn.ResetAddresses();
					// With hard logic disabled, a flex input fed by a non-flex output re-takes
					// that source's address right after being reset. This keeps the flex part
					// linked to the non-flex addresses that this pass does not touch.
					if (logicalCommonElement.IsFlex && conn.ConnectorType == ConnectorType.In && !logicScheme.EnabledHardLogic
						&&
						conn.ConnectedOutputConnector() != null
						&&
						!conn.ConnectedOutputConnector().Parent.IsFlex)
					{
						var blockConnector = conn.ConnectedOutputConnector() as BlockConnector;
						if (blockConnector != null)
						{
							conn.SetAddressFrom(blockConnector);
						}
					}
				}

				// Inner elements of a subscheme are cleared by the same rule, but the flex test is
				// made on the outer element, not on the inner one.
				if (logicalCommonElement.Subscheme != null)
				{
					foreach (var logicalElement in ((LogicScheme)logicalCommonElement.Subscheme).Elements
						.OfType<LogicalElement>())
					{
						// True only when the outer element is flex and hard logic is disabled. It
						// does not depend on the inner element.
						var inveted = logicalCommonElement.IsFlex && logicScheme.EnabledHardLogic == false;
						foreach (var conn in logicalElement.Inputs.Union(logicalElement.Outputs))
						{
							conn.ResetAddresses();
							if (inveted && conn.ConnectorType == ConnectorType.In 
								&&
								conn.ConnectedOutputConnector() != null
								&& !conn.ConnectedOutputConnector().Parent.IsFlex)
							{
								var blockConnector = conn.ConnectedOutputConnector() as BlockConnector;
								if (blockConnector != null)
								{
									conn.SetAddressFrom(blockConnector);
								}
							}
						}

						// InOutElement connectors sit outside the Inputs and Outputs lists, so
						// they are reset on their own here.
						var inOutElement = logicalElement as InOutElement;
						if (inOutElement != null)
						{
							inOutElement.Connector.ResetAddresses();
						}
					}
				}
			}
		}

		/// <summary>
		/// Проинициализировать адреса логической схемы.
		/// </summary>
		/// <param name="logicScheme">Представление логической схемы.</param>
		/// <param name="tempAddresses">Коллекция коннекторов, которым присвоены временные адреса.</param>
		/// <param name="tempAddressesFlexLogic">Коллекция коннекторов тактируемых элементов, которым присвоены временные адреса.</param>
		protected virtual void InitializeAddresses(MainLogicScheme logicScheme, IList<BlockConnector> tempAddresses, IList<BlockConnector> tempAddressesFlexLogic)
		{
			// Collects the elements of each kind and assigns their fixed buffer addresses first.
			// Temporary addresses go only to connectors still left without one.
			var matrixInputsList = new List<MatrixInputs>();
			var dts = new List<DTElement>();
			var protects = new List<ProtectElement>();
			var receptionChains = new List<ReceptionChain>();
			var constants = new List<LogicalConstantElement>();
			var programLinings = new List<ProgramLining>();
			var eSwitchKeys = new List<ESwitchKeyLogicElement>();
			var lcdESwitchKeys = new List<LcdESwitchKeyLogicElement>();

			// Protections are gathered together with the subsystem elements; every other kind is
			// taken from the top-level Elements only.
			protects.AddRange(logicScheme.GetElementsWithSubsystemElements(null).OfType<ProtectElement>());
			dts.AddRange(logicScheme.Elements.OfType<DTElement>());
			matrixInputsList.AddRange(logicScheme.Elements.OfType<MatrixInputs>());
			// Switch-key elements are left out here and handled by InitESwitchKeyAddresses
			// instead.
			receptionChains.AddRange(logicScheme.Elements.OfType<ReceptionChain>().Where(x => !(x is ESwitchKeyLogicElement || x is LcdESwitchKeyLogicElement)));
			constants.AddRange(logicScheme.Elements.OfType<LogicalConstantElement>());
			programLinings.AddRange(logicScheme.Elements.OfType<ProgramLining>());
			eSwitchKeys.AddRange(logicScheme.Elements.OfType<ESwitchKeyLogicElement>());
			lcdESwitchKeys.AddRange(logicScheme.Elements.OfType<LcdESwitchKeyLogicElement>());

			// Order matters. SetBlockConnectorAddress spreads an address only onto connectors
			// whose BufferCode is still None, so an element addressed earlier takes precedence
			// over a later one on a shared connection.
			InitProtectsAddresses(protects, logicScheme.DTBufferOffset);
			InitReceptionChainsAddresses(receptionChains);
			InitLogicConstantsAddresses(constants);
			InitProgramLiningsAddresses(programLinings);
			InitDtsAddresses(dts, logicScheme.DTBufferOffset);
			InitMatrixInputsAddresses(matrixInputsList);
			InitESwitchKeyAddresses(logicScheme.Elements.Where(x => x is ESwitchKeyLogicElement || x is LcdESwitchKeyLogicElement));
			// Runs last because it picks only connectors whose address is still negative after all
			// the fixed assignments above.
			InitializeConnectorsTempAddresses(logicScheme, tempAddresses);
		}

		/// <summary>
		/// Проинициализировать адреса программных накладок.
		/// </summary>
		/// <param name="programLinings">Коллекция элементов, представляющих программные накладки.</param>
		protected virtual void InitProgramLiningsAddresses(IEnumerable<ProgramLining> programLinings)
		{
			foreach (var programLining in programLinings)
			{
				var outConn = programLining.Outputs[0];
				// Names are numbered from one, so the name number minus one gives the zero-based
				// bit. A number of zero or less, or a failed parse, shows an error box and leaves
				// the connector unaddressed.
				var absNumber = programLining.GetAbsNumberFromName() - 1;
				if (absNumber >= 0)
				{
					// The bits start four words past the user buffer base. For example, number 20
					// with 16-bit words gives absNumber 19, which lands at word UserBufferBaseAddr
					// + 4 + 1, bit 3.
					this.SetBlockConnectorAddress(outConn, LogicBufferType.UserProgStat, this.UserBufferBaseAddr + 4 + (absNumber / this.DspBitNumber), absNumber % this.DspBitNumber);
				}
				else
				{
					MessageBox.Show("Порядковый номер элемента программной накладки " + programLining.Name + " неизвестен.", "Ошибка компиляции!", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Проинициализировать адреса логических констант.
		/// </summary>
		/// <param name="logicConstants">Коллекция элементов, представляющих логические константы.</param>
		protected virtual void InitLogicConstantsAddresses(IEnumerable<LogicalConstantElement> logicConstants)
		{
			foreach (var logicConstant in logicConstants)
			{
				var outConn = logicConstant.Outputs[0];
				// Logical_0 maps to bit 0 and every other constant type maps to bit 1. Both
				// offsets divided by the word width give 0, so both constants share the word at
				// ConstantBufferBaseAddr.
				var logicalConstTypeOffset = logicConstant.ConstantType == LogicalConstantType.Logical_0 ? 0 : 1;
				this.SetBlockConnectorAddress(outConn, LogicBufferType.LogicConstant, this.ConstantBufferBaseAddr + (logicalConstTypeOffset / this.DspBitNumber), logicalConstTypeOffset % this.DspBitNumber);
			}
		}

		/// <summary>
		/// Проинициализировать адреса приемных цепочек.
		/// </summary>
		/// <param name="receptionChains">Коллекция элементов, представляющих приемные цепочки.</param>
		protected virtual void InitReceptionChainsAddresses(IEnumerable<ReceptionChain> receptionChains)
		{
			foreach (var receptionChain in receptionChains)
			{
				// Each output's BitNumber is counted from the chain's own Word. For example, Word
				// 2 and BitNumber 18 with 16-bit words give word base + 3, bit 2.
				for (var i = 0; i < receptionChain.Outputs.Count; i++)
				{
					var outConn = receptionChain.Outputs[i];
					// The chain type selects the buffer base and the buffer code. A type not
					// listed here leaves the output unaddressed, so it can later receive a
					// temporary address.
					switch (receptionChain.ReceptionChainElement)
					{
						case ReceptionChainElementType.RGS:
							this.SetBlockConnectorAddress(outConn, LogicBufferType.RCChain, this.RecChainBufferBaseAddr + receptionChain.Word + (outConn.BitNumber / this.DspBitNumber), outConn.BitNumber % this.DspBitNumber);
							break;
						case ReceptionChainElementType.MatrixOutput:
							this.SetBlockConnectorAddress(outConn, LogicBufferType.Matrix, this.MatrixBufferBaseAddr + receptionChain.Word + (outConn.BitNumber / this.DspBitNumber), outConn.BitNumber % this.DspBitNumber);
							break;
						case ReceptionChainElementType.ProtectInOut:
							this.SetBlockConnectorAddress(outConn, LogicBufferType.PIO, this.PIOBufferBaseAddr + receptionChain.Word + (outConn.BitNumber / this.DspBitNumber), outConn.BitNumber % this.DspBitNumber);
							break;
						case ReceptionChainElementType.UPO:
						case ReceptionChainElementType.GeneralSettings:
							this.SetBlockConnectorAddress(outConn, LogicBufferType.UserProgStat, this.UserBufferBaseAddr + receptionChain.Word + (outConn.BitNumber / this.DspBitNumber), outConn.BitNumber % this.DspBitNumber);
							break;
						case ReceptionChainElementType.MO:
							this.SetBlockConnectorAddress(outConn, LogicBufferType.MeasuringOrgans, this.MeasuringOrgansBufferBaseAddr + receptionChain.Word + (outConn.BitNumber / this.DspBitNumber), outConn.BitNumber % this.DspBitNumber);
							break;
						case ReceptionChainElementType.KeyboardEvents:
							this.SetBlockConnectorAddress(outConn, LogicBufferType.KeyboardEvents, this.KeyboardEventsBufferBaseAddr + receptionChain.Word + (outConn.BitNumber / this.DspBitNumber), outConn.BitNumber % this.DspBitNumber);
							break;
						case ReceptionChainElementType.ServiceSignals:
							this.SetBlockConnectorAddress(outConn, LogicBufferType.ServiceSignals, this.ServiceSignalsBufferBaseAddr + receptionChain.Word + (outConn.BitNumber / this.DspBitNumber), outConn.BitNumber % this.DspBitNumber);
							break;
						case ReceptionChainElementType.VirtualBufferReady:
							this.SetBlockConnectorAddress(outConn, LogicBufferType.VirtualReady, this.VirtualReadyBufferBaseAddr + receptionChain.Word + (outConn.BitNumber / this.DspBitNumber), outConn.BitNumber % this.DspBitNumber);
							break;
						// Both MSC types share the SignalsFromCPAddr base and differ only in
						// buffer code. That base is set to zero in relative mode and is not read
						// from the settings otherwise.
						case ReceptionChainElementType.MSCIndication:
							this.SetBlockConnectorAddress(outConn, LogicBufferType.MSCtoDAT, this.SignalsFromCPAddr + receptionChain.Word + (outConn.BitNumber / this.DspBitNumber), outConn.BitNumber % this.DspBitNumber);
							break;
						case ReceptionChainElementType.MSCAlarm:
							this.SetBlockConnectorAddress(outConn, LogicBufferType.MSCAlarm, this.SignalsFromCPAddr + receptionChain.Word + (outConn.BitNumber / this.DspBitNumber), outConn.BitNumber % this.DspBitNumber);
							break;
					}
				}
			}
		}

		/// <summary>
		/// Проинициализировать адреса защит.
		/// </summary>
		/// <param name="protectElements">Коллекции элементов, представляющих защиты.</param>
		/// <param name="dtBufferOffset">Смещение, с которого начинается буфер DT.</param>
		protected virtual void InitProtectsAddresses(IEnumerable<ProtectElement> protectElements, int dtBufferOffset)
		{
			foreach (var protectElement in protectElements)
			{
				if (protectElement.Subscheme != null)
				{
					var protectScheme = protectElement.Subscheme;
					// A protection with a subscheme is addressed through the first ProtectElement
					// inside it. First throws InvalidOperationException if the subscheme has none.
					var protectRGSElement = ((LogicScheme)protectScheme).Elements.OfType<ProtectElement>().First();

					foreach (var protectRgsConnector in protectRGSElement.Outputs)
					{
						this.SetBlockConnectorAddress(protectRgsConnector, LogicBufferType.ProtectRGSInput, this.InputBufferBaseAddr + protectRGSElement.Word + (protectRgsConnector.BitNumber / this.DspBitNumber), protectRgsConnector.BitNumber % this.DspBitNumber);
					}

					foreach (var node in ((LogicScheme)protectScheme).Elements.OfType<DTElement>())
					{
						// A subscheme DT uses the same bit number on its input (system DT buffer)
						// and its output (user DT buffer), which ties the two buffers bit for bit.
						var dtBitNumber = GetDTBitNumber(node, dtBufferOffset);
						if (dtBitNumber >= 0)
						{
							this.SetBlockConnectorAddress(node.Inputs[0], LogicBufferType.SystDT, this.InputBufferBaseAddrDT + (dtBitNumber / this.DspBitNumber), dtBitNumber % this.DspBitNumber);
							this.SetBlockConnectorAddress(node.Outputs[0], LogicBufferType.UserDT, this.OutputBufferBaseAddrDT + (dtBitNumber / this.DspBitNumber), dtBitNumber % this.DspBitNumber);
						}
						else
						{
							MessageBox.Show("Порядковый номер элемента DT " + node.Name + " неизвестен.", "Ошибка компиляции!", MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
				}
				else
				{
					// A protection without a subscheme addresses its own outputs directly. This
					// matches the case that BlockConnectorHasOwnBuffer treats as having its own
					// buffer.
					foreach (var outConn in protectElement.Outputs)
					{
						this.SetBlockConnectorAddress(outConn, LogicBufferType.ProtectRGSInput, this.InputBufferBaseAddr + protectElement.Word + (outConn.BitNumber / this.DspBitNumber), outConn.BitNumber % this.DspBitNumber);
					}
				}
			}
		}

		/// <summary>
		/// Проверить метку один элемент вычисляемого отклика защиты, если да получить индекс выхода вычисляемого отклика защиты.
		/// </summary>
		/// <param name="label">
		/// Метка элемента.
		/// </param>
		/// <returns>
		/// Индекс выхода вычисляемого отклика защиты.
		/// </returns>
		protected static int GetProtectOutputIndexByLabel(string label)
		{
			// Accepts only labels of the form digits, a dot or comma, then digits. It returns the
			// second number minus one: "3.2" gives 1, while "3,0" gives -1, the same value as a
			// label that does not match.
			var regex = new Regex(@"^\d+[.,](?<OutputIndex>\d+)$");
			var match = regex.Match(label);
			return match.Success ? int.Parse(match.Groups["OutputIndex"].Value) - 1 : -1;
		}

		/// <summary>
		/// Проинициализировать адреса DT.
		/// </summary>
		/// <param name="dts">Коллекция элементов, представляющих DT-элементы.</param>
		/// <param name="dtBufferOffset">Смещение, с которого начинается буфер DT.</param>
		protected virtual void InitDtsAddresses(IEnumerable<DTElement> dts, int dtBufferOffset)
		{
			foreach (var node in dts)
			{
				foreach (var conn in node.Inputs)
				{
					// The bit number is computed again for every connector. A negative result
					// shows one error box per connector, and that connector is left unaddressed.
					var dtn = GetDTBitNumber(node, dtBufferOffset);
					if (dtn >= 0)
					{
						this.SetBlockConnectorAddress(conn, LogicBufferType.SystDT, this.InputBufferBaseAddrDT + (dtn / this.DspBitNumber), dtn % this.DspBitNumber);
					}
					else
					{
						MessageBox.Show("Порядковый номер элемента DT " + node.Name + " неизвестен.", "Ошибка компиляции!", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}

				foreach (var conn in node.Outputs)
				{
					var dtn = GetDTBitNumber(node, dtBufferOffset);
					if (dtn >= 0)
					{
						this.SetBlockConnectorAddress(conn, LogicBufferType.UserDT, this.OutputBufferBaseAddrDT + (dtn / this.DspBitNumber), dtn % this.DspBitNumber);
					}
					else
					{
						MessageBox.Show("Порядковый номер элемента DT " + node.Name + " неизвестен.", "Ошибка компиляции!", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
			}
		}

		/// <summary>
		/// Проинициализировать адреса входных дискретных сигналов матрицы.
		/// </summary>
		/// <param name="matrixInputsList">Коллекция элементов, представляющих входные сигналы матрицы.</param>
		protected virtual void InitMatrixInputsAddresses(IEnumerable<MatrixInputs> matrixInputsList)
		{
			// Flex matrix inputs are skipped. Their connectors get addresses only by spreading
			// from other elements or as temporary bits.
			foreach (var matrixInput in matrixInputsList.Where(mi => !mi.IsFlex))
			{
				// The counter starts again at zero for each element, so the i-th input of every
				// non-flex MatrixInputs element maps to the same word and bit. For example, input
				// index 16 with 16-bit words lands at OutputBufferBaseAddr + 1, bit 0.
				var startAddress = 0;
				foreach (var outConn in matrixInput.Inputs)
				{
					this.SetBlockConnectorAddress(outConn, LogicBufferType.Input, this.OutputBufferBaseAddr + (startAddress / this.DspBitNumber), startAddress % this.DspBitNumber);
					startAddress++;
				}
			}
		}

		/// <summary>
		/// Проинициализировать адреса элементов управления электронным ключа-переключателем.
		/// </summary>
		/// <param name="eSwitchKeyList">Коллекция элементов, представляющих элементы управления электронным ключа-переключателем.</param>
		protected virtual void InitESwitchKeyAddresses(IEnumerable<LogicSchemeElement> eSwitchKeyList)
		{
			// Both counters are shared by all switch-key elements. mask is a running bit index,
			// split into word and bit without any buffer base added. address counts sections and
			// is stored in the connector's Address field.
			var address = 0;
			var mask = 0;
			foreach (var eSwitchKey in eSwitchKeyList.Where(mi => !mi.IsFlex))
			{
				LogicSchemeElement mi = eSwitchKey;
				switch (mi)
				{
					case ESwitchKeyLogicElement logicElement:
						var n = logicElement;
						var count = 0;
						// Each button marked InpOutPosition takes the next output in order, with
						// the section counter as Address and the button index as position. Outputs
						// must therefore appear in the same order as the marked buttons, and more
						// marked buttons than outputs throws ArgumentOutOfRangeException.
						foreach (var eSwitchKeysButtonse in n.ESwitchKeysBlock.GetSections(false))
						{
							for (var index = 0; index < eSwitchKeysButtonse.Buttons.Count; index++)
							{
								if (eSwitchKeysButtonse.Buttons[index].InpOutPosition)
									this.SetBlockConnectorAddress(n.Outputs[count++],
										LogicBufferType.ESwitchKeyButton, mask / this.DspBitNumber, mask++ % this.DspBitNumber, address, index);
							}

							address++;
						}

						// The second group takes one output per button set that has any marked
						// button, always with position 1. address still advances for unmarked
						// sets, which keeps it in step with the set index.
						foreach (var key in n.ESwitchKeysBlock.SectionButton)
						{
							for (var e = 0; e < key.ESwitchKeysButton.Count; e++)
							{
								if (key.ESwitchKeysButton[e].Buttons.Any(x => x.InpOutPosition))
									this.SetBlockConnectorAddress(n.Outputs[count++],
										LogicBufferType.ESwitchKeyButton, mask / this.DspBitNumber, mask++ % this.DspBitNumber, address, 1);
								address++;
							}
						}

						break;
					case LcdESwitchKeyLogicElement element:
						var lcd = element;
						// Only the first LCD block is read. If there is none, or it yields no
						// button list, return ends the whole method and skips any switch-key
						// elements still waiting.
						var buttons = lcd.Config.BlockList.ESwitchKeysBlocksLcd.FirstOrDefault()?.GetButtons(true, false);
						if (buttons == null) return;
						// The loop index advances inside the call. Arguments are evaluated left to
						// right, so lcd.Outputs[i] and the later lcd.Outputs[i++] refer to the
						// same output, and the word uses mask before mask++ raises it.
						for (var i = 0; i < lcd.Outputs.Count;)
						{
							this.SetBlockConnectorAddress(lcd.Outputs[i],
								LogicBufferType.LcdEswitchButton, this.OutputBufferBaseAddr + (mask / this.DspBitNumber), mask++ % this.DspBitNumber,
								buttons.Select(x => x.ImosAddress).ToList().IndexOf(lcd.Outputs[i++].CzgTag?.ToString() ?? string.Empty));
						}

						break;
				}
			}
		}

		/// <summary>
		/// Проверить необходимо ли связывать бит блок-коннектора с битом буфера.
		/// </summary>
		/// <param name="bconn">Блок-коннектор.</param>
		/// <returns>Признак, того, что необходимо связывать бит блок-коннектора с битом буфера.</returns>
		protected virtual bool BlockConnectorHasOwnBuffer(BlockConnector bconn)
		{
			var logicalElement = bconn.Parent;
			// True for element kinds whose connectors get their address directly from an Init
			// step. SetBlockConnectorAddress never spreads an address onto these connectors, so
			// their own buffers are not overwritten.
			return
				(logicalElement is ProtectElement && logicalElement.Subscheme == null)
				|| (logicalElement is DTElement || logicalElement is LogicalConstantElement || logicalElement is ProgramLining || logicalElement is ReceptionChain)
				|| logicalElement is MatrixInputs;
		}

		/// <summary>
		/// Проинициализировать адрес блок-коннектора.
		/// </summary>
		/// <param name="conn">Блок-коннектор.</param>
		/// <param name="logicBufferType">Тип буфера элемента.</param>
		/// <param name="wordAddress">Адрес числа.</param>
		/// <param name="bitIndex">Индекс бита.</param>
		/// <param name="position">Position.</param>
		/// <param name="addr">Address.</param>
		protected void SetBlockConnectorAddress(BlockConnector conn, LogicBufferType logicBufferType, int wordAddress, int bitIndex, int addr = 0, int position = 0)
		{
			// The address fields are written before the parent check, so a connector without a
			// parent has already been changed when the exception is thrown.
			conn.SetAddress(wordAddress);
			conn.SetMask(bitIndex, true, this.DSPBit == DSPBit.Bit32);
			conn.BufferCode = logicBufferType;
			conn.Address = addr;
			conn.IndexSwitchPosition = position;
			var parentElement = conn.Parent;
			if (parentElement == null)
			{
				throw new InvalidOperationException();
			}

			var blockConnectors = new List<BlockConnector>();
			// Chooses which connectors share this address. An output passes it to the inputs it
			// feeds. An input passes it back to its source output only when both sides are flex,
			// or both are non-flex.
			switch (conn.ConnectorType)
			{
				case ConnectorType.Out:
					// A non-flex output spreads to all fed inputs that have a parent, while a flex
					// output spreads only to flex ones. Cast throws InvalidCastException if a
					// child connector is not a BlockConnector.
					blockConnectors.AddRange(conn.GetChildConnectors().Where(outconn => outconn.Parent != null && (outconn.Parent.IsFlex == parentElement.IsFlex
																													|| !parentElement.IsFlex)).Cast<BlockConnector>());
					break;

				case ConnectorType.In:
					var outputConnector = conn.ConnectedOutputConnector();
					if (outputConnector != null && outputConnector.Parent != null
						&& outputConnector.Parent.IsFlex == parentElement.IsFlex)
					{
						blockConnectors.Add((BlockConnector)outputConnector);
					}

					break;

				default:
					throw new InvalidOperationException();
			}

			// Each recursive call sets BufferCode before spreading further, so the None test stops
			// a chain from visiting the same connector twice. The address moves along the whole
			// connected net this way.
			foreach (var bconn in blockConnectors.Where(item => !BlockConnectorHasOwnBuffer(item) && item.BufferCode == LogicBufferType.None))
			{
				this.SetBlockConnectorAddress(bconn, logicBufferType, wordAddress, bitIndex, addr, position);
			}

			if (parentElement.Subscheme != null)
			{
				var protectScheme = parentElement.Subscheme;
				var inOutType = conn.ConnectorType == ConnectorType.Out ? CommonElementType.OutConn : CommonElementType.InConn;
				// The address is also carried into the subscheme, through the InOutElement with
				// the same direction and InOutNumber. First throws if the subscheme has no such
				// element. Address and position are not passed on and fall back to zero.
				var inOutElement = ((LogicScheme)protectScheme).Elements.OfType<InOutElement>().First(item => item.CommonElementType == inOutType && item.Connector.InOutNumber == conn.InOutNumber);
				if (inOutElement.Connector.BufferCode == LogicBufferType.None)
				{
					this.SetBlockConnectorAddress(inOutElement.Connector, logicBufferType, wordAddress, bitIndex);
				}
			}

			// An InOutElement connector passes its address on to its twin connector, again without
			// Address and position.
			if (parentElement is InOutElement && conn.ParentTwinConnector != null && conn.ParentTwinConnector.BufferCode == LogicBufferType.None)
			{
				this.SetBlockConnectorAddress(conn.ParentTwinConnector, logicBufferType, wordAddress, bitIndex);
			}
		}

		/// <summary>
		/// Проинициализировать временные адреса временных нелогических элементов, соединителей логических элементов и логических элементов.
		/// </summary>
		/// <param name="logicScheme">Представление логической схемы.</param>
		/// <param name="tempAddresses">Коллекция коннекторов, которым присвоены временные адреса.</param>
		protected virtual void InitializeConnectorsTempAddresses(LogicScheme logicScheme, IList<BlockConnector> tempAddresses)
		{
			// Hands out temporary bits one after another. Each bit goes to TempBufferBaseAddr at
			// bit _tempBufBitNumber % DspBitNumber, and then the counter moves on. For example,
			// with 16-bit words, counter 15 gives bit 15 of word W, the counter becomes 16, and
			// the word moves to W + 1 for the next bit 0.
			foreach (LogicSchemeElement ls in logicScheme.Elements)
			{
				switch (ls)
				{
					case CommonElement commonElement:
						{
							var el = commonElement;
							foreach (var blockInConn in el.Inputs)
							{
								// Only compiled inputs with no connect-line mode and no existing
								// real-invert slot qualify. Because of the zero check on
								// RealInvertMask and RealInvertAddress, an input that already has
								// a slot is not given a second one.
								if (!blockInConn.NotUsedInCompile && blockInConn.connectLineMode == ConnectLineMode.None 
									&& blockInConn.RealInvertMask <= 0 
									&& blockInConn.RealInvertAddress <= 0)
								{
									var blockOutConn = blockInConn.ConnectedOutputConnector() as BlockConnector;
									// An unaddressed source output gets a temporary address first,
									// through SetBlockConnectorAddress, so its address also
									// spreads along its connections.
									if (blockOutConn != null && blockOutConn.GetAddress() < 0)
									{
										this.SetBlockConnectorAddress(blockOutConn, LogicBufferType.Temp, this.TempBufferBaseAddr, this._tempBufBitNumber % this.DspBitNumber);
										this._tempBufBitNumber++;
										if (this._tempBufBitNumber % this.DspBitNumber == 0)
										{
											this.TempBufferBaseAddr++;
										}

										tempAddresses.Add(blockOutConn);
									}

									// Each qualifying input also gets a bit of its own, stored
									// only in the real-invert fields as a one-bit mask, for
									// example 1u << 3 for bit 3. Its main address stays the one
									// shared with its source.
									blockInConn.realBufferCode = LogicBufferType.Temp;
									blockInConn.RealInvertAddress = this.TempBufferBaseAddr;
									blockInConn.RealInvertMask = 1u << (this._tempBufBitNumber % this.DspBitNumber);
									this._tempBufBitNumber++;
									if (this._tempBufBitNumber % this.DspBitNumber == 0)
									{
										this.TempBufferBaseAddr++;
									}

									tempAddresses.Add(blockInConn);
								}
							}

							// Outputs still unaddressed after the fixed steps and the input pass
							// get their own temporary bits.
							foreach (var outBlockConn in el.Outputs.Where(output => output.GetAddress() < 0))
							{
								this.SetBlockConnectorAddress(outBlockConn, LogicBufferType.Temp, this.TempBufferBaseAddr, this._tempBufBitNumber % this.DspBitNumber);
								this._tempBufBitNumber++;
								if (this._tempBufBitNumber % this.DspBitNumber == 0)
								{
									this.TempBufferBaseAddr++;
								}

								tempAddresses.Add(outBlockConn);
							}

							switch (ls)
							{
								// A counter's OldCAddrConn always takes one more temporary bit. It
								// is set directly rather than through SetBlockConnectorAddress, so
								// nothing spreads from it.
								case CounterElement counterElement:
									counterElement.OldCAddrConn.SetAddress(this.TempBufferBaseAddr);
									counterElement.OldCAddrConn.SetMask(this._tempBufBitNumber % this.DspBitNumber, true, this.DSPBit == DSPBit.Bit32);
									counterElement.OldCAddrConn.BufferCode = LogicBufferType.Temp;
									this._tempBufBitNumber++;
									if (this._tempBufBitNumber % this.DspBitNumber == 0)
									{
										this.TempBufferBaseAddr++;
									}

									tempAddresses.Add(counterElement.OldCAddrConn);

									break;
								case RSTriggerElement element:
									var be = element;
									var outConn = be.Outputs[0];
									// The first trigger output gets an extra real-invert bit only
									// when it has no connect-line mode.
									if (outConn.connectLineMode == ConnectLineMode.None)
									{
										outConn.realBufferCode = LogicBufferType.Temp;
										outConn.RealInvertAddress = this.TempBufferBaseAddr;
										outConn.RealInvertMask = 1u << (this._tempBufBitNumber % this.DspBitNumber);
										this._tempBufBitNumber++;
										if (this._tempBufBitNumber % this.DspBitNumber == 0)
										{
											this.TempBufferBaseAddr++;
										}

										tempAddresses.Add(outConn);
									}

									break;
							}

							break;
						}
					case ProtectElement pre:
						{
							var el = pre;
							// Inside a protection subscheme, inputs are handled differently from
							// the top level: NotUsedInCompile is not checked, and source outputs
							// are not addressed from the input side.
							if (el.Subscheme != null)
							{
								foreach (var ce in ((LogicScheme)el.Subscheme).Elements)
								{
									var subCommonElement = ce as CommonElement;
									if (subCommonElement != null)
									{
										foreach (var outBlockConn in subCommonElement.Outputs)
										{
											if (outBlockConn.GetAddress() < 0)
											{
												this.SetBlockConnectorAddress(outBlockConn, LogicBufferType.Temp, this.TempBufferBaseAddr, this._tempBufBitNumber % this.DspBitNumber);
												this._tempBufBitNumber++;
												if (this._tempBufBitNumber % this.DspBitNumber == 0)
												{
													this.TempBufferBaseAddr++;
												}

												tempAddresses.Add(outBlockConn);
											}
										}

										foreach (var blockInConn in subCommonElement.Inputs)
										{
											if (blockInConn.connectLineMode == ConnectLineMode.None && blockInConn.RealInvertMask <= 0 && blockInConn.RealInvertAddress <= 0)
											{
												blockInConn.RealInvertAddress = this.TempBufferBaseAddr;
												blockInConn.realBufferCode = LogicBufferType.Temp;
												blockInConn.RealInvertMask = 1u << (this._tempBufBitNumber % this.DspBitNumber);
												this._tempBufBitNumber++;
												if (this._tempBufBitNumber % this.DspBitNumber == 0)
												{
													this.TempBufferBaseAddr++;
												}

												tempAddresses.Add(blockInConn);
											}
										}

										var subCounterElement = ce as CounterElement;
										if (subCounterElement != null)
										{
											subCounterElement.OldCAddrConn.SetAddress(this.TempBufferBaseAddr);
											subCounterElement.OldCAddrConn.SetMask(this._tempBufBitNumber % this.DspBitNumber, true, this.DSPBit == DSPBit.Bit32);

											subCounterElement.OldCAddrConn.BufferCode = LogicBufferType.Temp;
											this._tempBufBitNumber++;
											if (this._tempBufBitNumber % this.DspBitNumber == 0)
											{
												this.TempBufferBaseAddr++;
											}

											tempAddresses.Add(subCounterElement.OldCAddrConn);
										}
									}
								}
							}

							break;
						}
					// Handles inputs and outputs the same way as the CommonElement branch. Its
					// extra TempConnectors each take one temporary bit in their main address
					// fields, written directly without spreading.
					case XorElement xor:
						{
							var el = xor;
							foreach (var blockInConn in el.Inputs)
							{
								if (!blockInConn.NotUsedInCompile && blockInConn.connectLineMode == ConnectLineMode.None && blockInConn.RealInvertMask <= 0 && blockInConn.RealInvertAddress <= 0)
								{
									var blockOutConn = blockInConn.ConnectedOutputConnector() as BlockConnector;
									if (blockOutConn != null && blockOutConn.GetAddress() < 0)
									{
										this.SetBlockConnectorAddress(blockOutConn, LogicBufferType.Temp, this.TempBufferBaseAddr, this._tempBufBitNumber % this.DspBitNumber);
										this._tempBufBitNumber++;
										if (this._tempBufBitNumber % this.DspBitNumber == 0)
										{
											this.TempBufferBaseAddr++;
										}

										tempAddresses.Add(blockOutConn);
									}

									blockInConn.realBufferCode = LogicBufferType.Temp;
									blockInConn.RealInvertAddress = this.TempBufferBaseAddr;
									blockInConn.RealInvertMask = 1u << (this._tempBufBitNumber % this.DspBitNumber);
									this._tempBufBitNumber++;
									if (this._tempBufBitNumber % this.DspBitNumber == 0)
									{
										this.TempBufferBaseAddr++;
									}

									tempAddresses.Add(blockInConn);
								}
							}

							foreach (var outBlockConn in el.Outputs.Where(output => output.GetAddress() < 0))
							{
								this.SetBlockConnectorAddress(outBlockConn, LogicBufferType.Temp, this.TempBufferBaseAddr, this._tempBufBitNumber % this.DspBitNumber);
								this._tempBufBitNumber++;
								if (this._tempBufBitNumber % this.DspBitNumber == 0)
								{
									this.TempBufferBaseAddr++;
								}

								tempAddresses.Add(outBlockConn);
							}

							foreach (var blockInConn in el.TempConnectors)
							{
								blockInConn.BufferCode = LogicBufferType.Temp;
								blockInConn.SetAddress(this.TempBufferBaseAddr);
								blockInConn.SetMask(this._tempBufBitNumber % this.DspBitNumber, true, this.DSPBit == DSPBit.Bit32);
								this._tempBufBitNumber++;
								if (this._tempBufBitNumber % this.DspBitNumber == 0)
								{
									this.TempBufferBaseAddr++;
								}

								tempAddresses.Add(blockInConn);
							}

							break;
						}
				}
			}
		}

		/// <summary>
		/// Получить значение бита, соответствующего DT-элементу.
		/// </summary>
		/// <param name="dtElement">Элемент DT.</param>
		/// <param name="dtBufferOffset">Смещение, с которого начинается буфер DT.</param>
		/// <returns>Значение бита, соответствующего DT-элементу.</returns>
		protected static int GetDTBitNumber(DTElement dtElement, int dtBufferOffset)
		{
			// Turns the trailing number of a DT name into a bit index in the DT buffers. A result
			// below zero makes the callers show an error box.
			var elNumber = GetElementNumberFromName(dtElement);
			if (elNumber == 0)
			{
				// A number of zero, including a name with no trailing digits, gives bit 0 whatever
				// the offset is.
				return 0;
			}

			if (elNumber > 0)
			{
				// For example, "DT5" with offset 0 gives bit 4.
				return elNumber + dtBufferOffset - 1;
			}

			if (dtBufferOffset <= 16)
			{
				return elNumber + dtBufferOffset - 1;
			}

			// Negative numbers with an offset above 16 are moved one 16-bit half back or forward.
			// For example, "DT-3" with offset 32 gives 12, and "DT-20" with offset 32 gives 27.
			return Math.Abs(elNumber) <= 15
				   ? elNumber + dtBufferOffset - 1 - 16
				   : elNumber + dtBufferOffset - 1 + 16;
		}

		/// <summary>
		/// Найти элемент в имени DT-элемента(DT17.1).
		/// </summary>
		/// <param name="dtElement">Элемент DT.</param>
		/// <returns>Значение DT элемента.</returns>
		protected static int GetElementNumberFromName(LogicSchemeObject dtElement)
		{
			// The leftmost match that reaches the end of the name is used, so "DT17.1" yields 1
			// and "DT-3" yields -3. A digit run too long for int makes int.Parse throw
			// OverflowException.
			var regex = new Regex(@"(-?\d+)$");
			var match = regex.Match(dtElement.Name);
			return match.Success ? int.Parse(match.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture) : 0;
		}

		/// <summary>
		/// Проинициализировать адреса логической схемы.
		/// </summary>
		/// <param name="logicScheme">Представление логической схемы.</param>
		/// <param name="useRelatedAddresses">Признак, того, что проинициализированные адреса относительные.</param>
		/// <returns>Результат инициализации адресов.</returns>
		public virtual LogicSchemeInitializeAddressesResult InitializeAddresses(MainLogicScheme logicScheme, bool useRelatedAddresses)
		{
			// In relative mode every base, including the ESwitchKeys and CP-signal bases, is set
			// to zero.
			if (useRelatedAddresses)
			{
				this.InputBufferBaseAddr = 0;
				this.OutputBufferBaseAddr = 0;
				this.InputBufferBaseAddrDT = 0;
				this.OutputBufferBaseAddrDT = 0;
				this.RecChainBufferBaseAddr = 0;
				this.MatrixBufferBaseAddr = 0;
				this.PIOBufferBaseAddr = 0;
				this.UserBufferBaseAddr = 0;
				this.ConstantBufferBaseAddr = 0;
				this.TempBufferBaseAddr = 0;
				this.MeasuringOrgansBufferBaseAddr = 0;
				this.KeyboardEventsBufferBaseAddr = 0;
				this.ServiceSignalsBufferBaseAddr = 0;
				this.VirtualReadyBufferBaseAddr = 0;
				this.ESwitchKeysBufferBaseAddr = 0;
				this.SignalsFromCPAddr = 0;
			}
			else
			{
				// Each setting is parsed as hexadecimal, and an invalid string throws
				// FormatException. The ESwitchKeys and CP-signal bases are not read here and keep
				// their current values.
				this.InputBufferBaseAddr = Convert.ToInt32(Settings.Default.InputBuffer, 16);
				this.OutputBufferBaseAddr = Convert.ToInt32(Settings.Default.OutputBuffer, 16);
				this.InputBufferBaseAddrDT = Convert.ToInt32(Settings.Default.InputBufferDT, 16);
				this.OutputBufferBaseAddrDT = Convert.ToInt32(Settings.Default.OutputBufferDT, 16);
				this.RecChainBufferBaseAddr = Convert.ToInt32(Settings.Default.RecChainBuffer, 16);
				this.MatrixBufferBaseAddr = Convert.ToInt32(Settings.Default.MatrixBuffer, 16);
				this.PIOBufferBaseAddr = Convert.ToInt32(Settings.Default.PIOBuffer, 16);
				this.UserBufferBaseAddr = Convert.ToInt32(Settings.Default.UserBuffer, 16);
				this.ConstantBufferBaseAddr = Convert.ToInt32(Settings.Default.ConstantBuffer, 16);
				this.TempBufferBaseAddr = Convert.ToInt32(Settings.Default.TempBuffer, 16);
				this.MeasuringOrgansBufferBaseAddr = Convert.ToInt32(Settings.Default.MeasuringOrgansBuffer, 16);
				this.KeyboardEventsBufferBaseAddr = Convert.ToInt32(Settings.Default.KeyboardEventsBuffer, 16);
				this.ServiceSignalsBufferBaseAddr = Convert.ToInt32(Settings.Default.ServiceSignalsBuffer, 16);
				this.VirtualReadyBufferBaseAddr = Convert.ToInt32(Settings.Default.VirtualReadyBuffer, 16);
			}

			// The old addresses must be cleared first: the Init steps treat a connector with a set
			// BufferCode or a non-negative address as already done.
			ResetAddresses(logicScheme);
			var tempAddresses = new List<BlockConnector>();
			var flexLogicTempAddresses = new List<BlockConnector>();
			this._tempBufBitNumber = 0;
			this.InitializeAddresses(logicScheme, tempAddresses, flexLogicTempAddresses);

			// The flex-logic list is handed to the protected overload and returned inside the
			// result along with tempAddresses.
			return new LogicSchemeInitializeAddressesResult(tempAddresses, flexLogicTempAddresses);
		}
	}
}
