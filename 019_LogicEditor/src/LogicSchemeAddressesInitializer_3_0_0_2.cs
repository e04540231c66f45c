/*
 * Assigns buffer addresses to protect outputs. A protect without a subscheme maps its outputs into
 * MAIN from its own Word. A protect with a subscheme uses the Word of the subscheme's first
 * protect, may add SIGNALLING_05 addresses for calculated signalling outputs, and addresses each
 * DT element by its ordinal number.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.LZG.Protects;
using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;

namespace LogicEditor
{
	internal class LogicSchemeAddressesInitializer_3_0_0_2 : LogicSchemeAddressesInitializer
	{
		protected override void InitProtectsAddresses(IEnumerable<ProtectElement> protectElements, int dtBufferOffset)
		{
			foreach (var p in protectElements)
			{
				if (p.Subscheme != null)
				{
					var ss = p.Subscheme;
					// The subscheme must contain a ProtectElement, otherwise First throws; its
					// Word is the base for the outputs below.
					var start = ss.Elements.OfType<ProtectElement>().First();
					// Bit numbers past one DSP word move into the following words: with
					// DspBitNumber 16, bit 18 goes to word Word + 1, bit 2.
					foreach(var output in start.Outputs)
						SetBlockConnectorAddress(output, LogicBufferType.MAIN, 
							start.Word + output.BitNumber / DspBitNumber, output.BitNumber % DspBitNumber);
					if (GenerateAddressesForCalculatedProtectOutputs)
					{
						var czgProtect = p.CzgProtect as CZGProtect;
						if (czgProtect != null)
						{
							foreach (var so in p.Outputs.Where(item => item.BufferCode == LogicBufferType.ONLY_GLOBAL))
							{
								var prOut = czgProtect.OutputList.GetOutputByLabel(so.Label);
								if (prOut != null && prOut.OutputType == ProtectOutputType.SIGNALLING)
								{
									// SRAB_ZA_Bit is an absolute bit index, split below into word
									// and bit.
									var word = prOut.SRAB_ZA_Bit;
									SetBlockConnectorAddress(so, LogicBufferType.SIGNALLING_05, word / DspBitNumber, word % DspBitNumber);
								}
							}
						}
					}
					foreach (var dtItem in ss.Elements.OfType<DTElement>())
					{
						var no = LogicSchemeAddressesInitializer.GetDTBitNumber(dtItem, dtBufferOffset);
						if (no < 0)
						{
							MessageBox.Show(@"Порядковый номер элемента DT " + dtItem.Name + @" неизвестен.",
								@"Ошибка компиляции!", MessageBoxButtons.OK, MessageBoxIcon.Error);
							continue;
						}
						// When the number is unknown the error is shown and no addresses are set
						// for this element.
						SetBlockConnectorAddress(dtItem.Inputs[0], LogicBufferType.TRIGGER_01, no / DspBitNumber, no % DspBitNumber);
						// Input and output share one position and differ only in buffer.
						SetBlockConnectorAddress(dtItem.Outputs[0], LogicBufferType.TRIGGER_02, no / DspBitNumber, no % DspBitNumber);
					}
				}
				else
				{
					foreach(var output in p.Outputs)
						SetBlockConnectorAddress(output, LogicBufferType.MAIN, p.Word + output.BitNumber / DspBitNumber,
							output.BitNumber % DspBitNumber);
				}
			}
		}
	}
}
