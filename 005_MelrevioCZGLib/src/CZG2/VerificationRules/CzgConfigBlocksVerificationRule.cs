/*
 * Runs block-level checks on a configuration and records errors and warnings in the verification
 * result, attaching resolvers that repair the configuration for some of them. Verify first checks
 * for a CPU or logical block on any configuration. Only for CzgConfig2 does it go on to the
 * virtual-input, SV, receiving-circuit, input-count and wave-fault checks, in that order. The SV
 * check stores unused SMV identifiers in a field, which its resolver reads later.
 */
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.Properties;
using System.Collections.Generic;
using System.Linq;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    /// <summary>
    /// Правила корректности конфигурации блоков
    /// </summary>
    internal class CzgConfigBlocksVerificationRule : CzgConfigVerificationRule
    {
		/// <summary>
		/// Unused SMV address identifiers from the latest CheckSvBlock run. CheckSvBlock resets it
		/// to empty, and the delegate in UnusedSmvBlockAddressProblemResolver consumes it when
		/// applied.
		/// </summary>
		private List<CzgSmvBlockAddressIdentifier> unusedSmvBlockAddress;

		#region Реализация правил
		/// <summary>
		/// Выполняет проверку конфигурации на соответствие ей
		/// </summary>
		/// <param name="czgConfig">Конфигурация, для которого происходит проверка</param>
		/// <param name="verificationResult">Результат проверки</param>
		public sealed override void Verify(ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
		{
            // The CPU check runs before the cast because it handles both CZGConfig and CzgConfig2.
            // The remaining checks need CzgConfig2 and are skipped for other types.
            CheckExistBlockCpu(czgConfig, verificationResult);

			CzgConfig2 config = czgConfig as CzgConfig2;

			if (config == null)
				return;

			CheckVInputBlocks(config, verificationResult);
			CheckSvBlock(config, verificationResult);
            CheckReceptCircuits(config, verificationResult);
            CheckMaxCountInputBlocks(config, verificationResult);
		    CheckWaveFaultBlock(config, verificationResult);
		}

		private void CheckVInputBlocks(CzgConfig2 config, CzgConfigVerificationResult verificationResult)
		{
			// An operational key event exists when any block's LZG block is an indication block
			// with a non-zero OperationalKey.
			bool isExistOperationalKeyEvent = config.BlockList.Any(block =>
			{
				var indicationBlock = block.LzgBlock as LzgIndicationBlock;
				return indicationBlock != null && indicationBlock.OperationalKey != 0;
			});
			var vinputOpKeys = config.BlockList.Where(block => block.LzgName == "VInput_OpKeys").ToList();
			// Warns when VInput_OpKeys blocks exist but no key event uses them. The names are
			// quoted and comma-joined, e.g. "A", "B".
			if (vinputOpKeys.Any() && !isExistOperationalKeyEvent)
			{
				string internalNames = string.Join(", ", vinputOpKeys.Select(block => "\"" + block.Name + "\""));
				verificationResult.AddWarningMessage(string.Format(Resources.BlocksVerificationRule_NotHasVInput_OpKeys, internalNames));
			}           
            // Error with a resolver: a key event exists without any VInput_OpKeys block. This
            // applies only to versions below 4.5.1.1.
            if (vinputOpKeys.IsEmpty() && isExistOperationalKeyEvent && config.CzgVersion < (CZGVersion)"4.5.1.1")
            {
                verificationResult.AddErrorMessage(Resources.BlocksVerificationRule_NotVInput_OpKeys, VirtualBlockProblemResolver());
            }
        }

        private void CheckSvBlock(CzgConfig2 config, CzgConfigVerificationResult verificationResult)
		{
			CzgSvBlock svBlock = config.BlockList.OfType<CzgSvBlock>().FirstOrDefault();
			CzgSmvBlockAddressIdentifierList smvAddress = config.SmvBlockAddressIdentifiers;

            // Отсутствие в конфигурации установок с используемыми идентификаторами. ЦПСВ-686
            unusedSmvBlockAddress = new List<CzgSmvBlockAddressIdentifier>();

            // The unused check needs an SV block and a config that is not of the CpSv version.
            // Otherwise the list stays empty.
            if (svBlock != null && !CzgConfigExtension.IsCpSvVersion(config))
			{
                var runSmvBlockAddress = svBlock.ASDUs.Select(asdu => asdu.SVID).ToList(); 
                // An identifier is unused when no ASDU SVID equals it under ==. For example, SVIDs
                // {A} and identifiers {A, B} give unused {B}.
                unusedSmvBlockAddress = smvAddress.Where(smv => !runSmvBlockAddress.Any(runSmv => runSmv == smv)).ToList();

                if(unusedSmvBlockAddress.Any())
                    verificationResult.AddErrorMessage(Resources.BlocksVerificationRule_UnusedSmvBlockAddress, UnusedSmvBlockAddressProblemResolver());
			}

			// Уникальность идентификаторов. ЦПСВ-400
			var temp = smvAddress.Where(smv => !unusedSmvBlockAddress.Any(runSmv => runSmv == smv)).ToList();
		    // Duplicates are sought only among identifiers not already reported unused, grouped by
		    // SMV_ID. Any group of two or more raises a single error.
		    var errorSmvAddress = temp.GroupBy(smv => smv.SMV_ID).Where(i => i.Count() > 1).ToList();

		    if (errorSmvAddress.Any())
                verificationResult.AddErrorMessage(Resources.BlocksVerificationRule_UniqueSettingsSvID);
		}

        private void CheckReceptCircuits(CzgConfig2 config, CzgConfigVerificationResult verificationResult)
        {
            if (config.CzgVersion >= (CZGVersion)"4.5.0.7" &&
                config.BlockList.ReceptCircuits.Any(circuit => !circuit.Activated && circuit.GetElectronicKey?.IsReservedName == true))
                verificationResult.AddErrorMessage(Resources.BlocksVerificationRule_ReceivingCircuitIsNotEntered, 
                    ActivateECKReceptCircuits());
        }

        private void CheckMaxCountInputBlocks(CzgConfig2 config, CzgConfigVerificationResult verificationResult)
        {
            // A warning is raised only when the count strictly exceeds the LZG limit, so a count
            // equal to the limit passes.
            var containDiscCircCount = config.BlockList.Count(x => x.ContainsDigitalInputCircuits);
            var maxInputBinaryBlock = config.LZGConfig.LimitsList.MaxModuleBinaryInput;
            if(containDiscCircCount > maxInputBinaryBlock)
                verificationResult.AddWarningMessage(string.Format(Resources.InputBlocks_ReceptCircuitsContainsMaxCount, containDiscCircCount, maxInputBinaryBlock));
        }

	    private static void CheckWaveFaultBlock(CzgConfig2 config, CzgConfigVerificationResult verificationResult)
	    {
		    CzgWaveFaultCalcBlock waveFaultBlock = config.BlockList.WaveFaultBlock;

		    // A wave fault block missing its input or output block gives a warning. A config with
		    // no wave fault block gives none.
		    if (waveFaultBlock != null && (waveFaultBlock.InputBlock == null || waveFaultBlock.OutputBlock == null))
			    verificationResult.AddWarningMessage(Resources.WaveFaultDiscreteBlocksAbsent);
	    }
		#endregion

	    #region Вспомогательные методы
		private void CheckExistBlockCpu(ICzgConfig config, CzgConfigVerificationResult verificationResult)
		{
            //ОП3-302
		    CzgConfig2 config2 = config as CzgConfig2;
		    CZGConfig czgConfig = config as Melrevio.CZGLib.CZG.CZGConfig;
		    // && binds tighter than ||, so the error holds when a CzgConfig2 has no CPU block or a
		    // CZGConfig has no Logical-type block. Other config types pass.
		    bool error = config2 != null && config2.BlockList.CpuBlock == null || czgConfig != null &&
		                 czgConfig.BlockList.FirstOrDefault(b => b.LZGBlock.BlockType == BlockType.Logical) == null;

		    if (error)
                verificationResult.AddConfigErrorMessage(Resources.BlockCpuSaveError);
        }

        private CzgConfigVerificationErrorResolver UnusedSmvBlockAddressProblemResolver()
        {
            // The delegate reads the field when the resolver is applied, not when it is created,
            // and removes each identifier stored at that time.
            return new DelegateCzgConfigVerificationErrorResolver(conf =>
                unusedSmvBlockAddress.ForEach(smv => conf.SmvBlockAddressIdentifiers.RemoveObj(smv)), Resources.BlocksVerificationRule_RemovingUnusedSvIDAndMACAddresses);
        }

        private CzgConfigVerificationErrorResolver VirtualBlockProblemResolver()
	    {
	        var czgVerificationErrorResolver = new DelegateCzgConfigVerificationErrorResolver(conf =>
	        {
	            var indicationBlock = conf.BlockList.IndicationBlock;
	            // The key condition is re-checked on the config passed to the resolver before the
	            // virtual block with the electronic key is added.
	            if (indicationBlock != null && indicationBlock.LzgBlock.OperationalKey != 0)
	                conf.BlockList.AddingVirtualBlockWithEck(indicationBlock);
	        }, Resources.BlocksVerificationRule_AddedVirtualBlock);
	        
            return czgVerificationErrorResolver;
	    }

        private static CzgConfigVerificationErrorResolver ActivateECKReceptCircuits()
        {
            var verificationResolver = new DelegateCzgConfigVerificationErrorResolver(conf =>
            {
                // The same filter as in CheckReceptCircuits, so applying the resolver activates
                // exactly the circuits that raised the error.
                var circuits = conf.BlockList.ReceptCircuits.Where(circuit => !circuit.Activated && circuit.GetElectronicKey?.IsReservedName == true);
                circuits.Each(receptCircuit => receptCircuit.Activated = true);
            }, Resources.BlocksVerificationRule_EnterReceivingChain);

            return verificationResolver;
        }
	    #endregion
    }
}
