using System.Globalization;

using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Chains;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG.Protects;

namespace Melrevio.CZGLib.CZG.Protects
{
	using System;

	/// <summary>
	/// Обрабатывает детали загрузки списока защит версии 4.0.2.0.
	/// </summary>
	internal class CZGProtectListLoadAlgorithm_4_0_2_0 : CZGProtectListLoadAlgorithm
	{
		protected override void LoadProtectGeneralParameters(IETALReader czgLoader, string componentName, string protectKey, CZGProtect protect)	
		{
			base.LoadProtectGeneralParameters(czgLoader, componentName, protectKey, protect);

			// Parameter 1 is a 1-based index into the block list's receptive circuits; 0 gives -1
			// and no circuit.
			int blockIndex = czgLoader.ReadElementParameterAsInt(componentName, protectKey, 1, 0) - 1;

			CZGBlockList blockList = protect.Owner.Owner.BlockList;
			CZGReceptCircuit receptCircuit  = blockIndex >= 0 ? blockList.ReceptCircuits[blockIndex] : null;
			protect.OffReceptCircuit = receptCircuit;

			CZGProtectOffSignalEdge offSignalEdge = CZGProtectOffSignalEdge.Falling;
			bool disableFromReceptCircuitAllowed = false;
			if(blockIndex != -1)
			{
				// Parameter 2 is a bit set: 0x02 allows disabling from the receptive circuit, and
				// 0x01 selects Rising rather than Falling. A value of 3 thus gives allowed and
				// Rising. Without a circuit the defaults are Falling and not allowed.
				disableFromReceptCircuitAllowed = (czgLoader.ReadElementParameterAsInt(componentName, protectKey, 2, 0) & 0x02) != 0;
				offSignalEdge = (czgLoader.ReadElementParameterAsInt(componentName, protectKey, 2, 0) & 0x01) == 0 ? CZGProtectOffSignalEdge.Falling : CZGProtectOffSignalEdge.Rising;
			}
			protect.OffSignalEdge = offSignalEdge;
			protect.DisableFromReceptCircuitAllowed = disableFromReceptCircuitAllowed;
		}

		protected override void LoadProtect(IETALReader czgLoader, string componentName, string protectKey, CZGProtect protect)
		{
			// Samples are loaded after all base protect data.
			base.LoadProtect(czgLoader, componentName, protectKey, protect);
			LoadProtectSamples(czgLoader, protect);
		}

		protected override void LoadProtectInputs(IETALReader czgLoader, CZGProtect protect)
		{
			CZGVectorList vectorList = protect.Owner.Owner.VectorList;
			string protectName = protect.LZGProtect.Name;

			string protectBindingsSectionKey = protect.Owner.ComponentName;
			string protectBindingsElementKey = (protect.Index + 1).ToString(CultureInfo.InvariantCulture);
			// Reading slot 8 as a string with "r" as the default tells whether the list section
			// holds bindings; any other value switches every input to slots 8 + index.
			string firstBindingKey = czgLoader.ReadElementParameterAsString(protectBindingsSectionKey, protectBindingsElementKey, 8, "r");
			// Если первая привязка присутствует, то привязки загружаются из секции списка защит, начиная с 8 индекса,
			// иначе - из секции описания защиты.
			bool existsBinding = firstBindingKey != "r";

			foreach(CZGProtectInput input in protect.InputList)
			{
				string inputKey = string.Format(CultureInfo.InvariantCulture, "C{0}", input.Index + 1);

				var phaseUsing = (ProtectInputPhaseUsingType)czgLoader.ReadElementParameterAsInt(protectName, inputKey, 0, 0);
				input.PhaseUsing = phaseUsing;

				// Индекс привязанного вектора.
				int bindingIndex = existsBinding
				                   ? czgLoader.ReadElementParameterAsInt(protectBindingsSectionKey, protectBindingsElementKey, 8 + input.Index, 0)
				                   : czgLoader.ReadElementParameterAsInt(protectName, inputKey, 1, 0);
				// Binding indices are 1-based; 0 clears the binding.
				input.Binding = bindingIndex > 0 ? vectorList[bindingIndex - 1] : null;
			}
		}

		protected virtual void LoadProtectSamples(IETALReader czgLoader, CZGProtect protect)
		{
			string protectName = protect.LZGProtect.Name;

			for (int i = 0; i < protect.SampleList.Count; i++)
			{
				// Samples are keyed "V1", "V2", and so on in the description section, and each
				// falls back to its own default value.
				string sampleElementKey = string.Format(CultureInfo.InvariantCulture, "V{0}", i + 1);
				CZGProtectSample sample = protect.SampleList[i];
				int sampleValue = czgLoader.ReadElementParameterAsInt(protectName, sampleElementKey, 0, sample.DefaultValue);
				sample.Value = sampleValue;
			}
		}
	}
}
