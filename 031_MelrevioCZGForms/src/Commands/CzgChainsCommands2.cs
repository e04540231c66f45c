/*
 * Builds ICzgCommand objects that edit the chain configuration held in CzgConfig. The commands
 * rename and retune chains, remove and reorder chain groups, wire real chains to sensor outputs
 * and SV ASDUs, and create calculated or virtual chain groups from existing ones. Each public
 * factory checks its arguments up front and may capture values at that moment, such as group
 * indexes or the chain list. It then hands CreateCommand a description from Resources plus a body
 * that performs the edit. Derived groups are made with AddChainGroup, named from the source
 * through GetFreeChainNameParam, filled with AddChain, and given a CzgChainFunction2 built from an
 * entry of LZGConfig.ChainFunctionList with operands that reference the source chains.
 */
using Melrevio.CZGForms.Properties;
using Melrevio.CzgServices.TransactionService;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using Syrotec.AltFXtension;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGForms.Commands
{
    /// <summary>
    /// Command factories for chain groups and chains; every factory returns the result of
    /// CreateCommand with a localized description and a body closure, except ChainEnabledFromImos,
    /// which edits the configuration directly.
    /// </summary>
    public class CzgChainsCommands2 : CzgCommandSuiteBase
    {
        #region Группы цепей
        /// <summary>
        /// Команды над цепью строятся только при заданной конфигурации и для заданной цепи.
        /// </summary>
        private static void RequireState(bool configIsSet, object chain)
        {
            // The configuration check comes first, so a missing CzgConfig is reported as
            // InvalidOperationException even when the chain is also null.
            if (!configIsSet) throw new InvalidOperationException("CzgConfig is not set.");
            if (chain == null) throw new ArgumentNullException(nameof(chain));
        }

        #region Basics

        /// <summary>Переименовать цепь</summary>
        public ICzgCommand ChangeChainName_CreateCommand(CzgChainGroup chain, string newName)
        {
            // Only the methods in this Basics region check CzgConfig; the later factories check
            // just their arguments with RequireNotNull or an explicit null test.
            RequireState(CzgConfig != null, chain);
            return CreateCommand(Properties.Resources.CzgChainsCommands2_ChangeChainName_CreateCommand_Изменение_имени_цепи,
                () =>
                {
                    chain.Name = newName;
                });
        }

        /// <summary>
        /// Изменение источника цепи
        /// </summary>
        public ICzgCommand ChangeControlSignalName_CreateCommand(CzgChain2 chain, string newValue)
        {
            RequireState(CzgConfig != null, chain);
            // The description embeds the chain's current ControlSignalName, read now at creation
            // time, next to the new value; it is not refreshed if the name changes before the body
            // runs.
            return CreateCommand(string.Format(CultureInfo.CurrentUICulture,
                Resources.CzgChainsCommands2_ChangeControlSignalName, chain.ControlSignalName, newValue),
                   () =>
                       {
                           chain.ControlSignalName = newValue;
                       });
        }

        public ICzgCommand ChangeRangeLimit_CreateCommand(CzgChain2 chain, int limIndex, double newValue)
        {
            RequireState(CzgConfig != null, chain);
            return CreateCommand(Resources.ChangeRangeLimit_CreateCommand, () =>
                                                                               {
                                                                                   // limIndex selects one of six limit properties,
                                                                                   // counted from 1 (for example 3 sets RangeLimit3);
                                                                                   // 0, negative values and anything above 6 match no
                                                                                   // case and leave the chain unchanged.
                                                                                   switch (limIndex)
                                                                                   {
                                                                                       case 1: chain.RangeLimit1 = newValue;
                                                                                           break;
                                                                                       case 2: chain.RangeLimit2 = newValue;
                                                                                           break;
                                                                                       case 3: chain.RangeLimit3 = newValue;
                                                                                           break;
                                                                                       case 4: chain.RangeLimit4 = newValue;
                                                                                           break;
                                                                                       case 5: chain.RangeLimit5 = newValue;
                                                                                           break;
                                                                                       case 6: chain.RangeLimit6 = newValue;
                                                                                           break;
                                                                                   }
                                                                               });
        }

        public ICzgCommand ChangeRangeLimitEnabled_CreateCommand(CzgChain2 chain, bool newValue)
        {
            RequireState(CzgConfig != null, chain);
            return CreateCommand(
                Resources.ChangeRangeLimitEnabled_CreateCommand, () =>
            {
                chain.RangeLimitsEnabled = newValue;
            });
        }

        #endregion Basics

        /// <summary>Переименовать фазу цепи</summary>
        public ICzgCommand ChangeChainPhaseName_CreateCommand(CzgChain2 chainPhase, string newName)
        {
            // RequireNotNull is used here instead of RequireState, so this command can be built
            // without a CzgConfig.
            chainPhase.RequireNotNull("chainPhase");
            return CreateCommand(Properties.Resources.CzgChainsCommands2_ChangeChainPhaseName_CreateCommand_Изменение_имени_фазы_цепи,
                                 () =>
                                     {
                                         chainPhase.Name = newName;
                                     });
        }

        /// <summary>
        /// Изменить номинал.
        /// </summary>
        public ICzgCommand ChangeChainNominal_CreateCommand(IEnumerable<CzgChainGroup> chains, double newValue)
        {
            // The sequence is not copied with ToArray, so it is enumerated when the body runs,
            // once by Each and once more by FirstOrDefault.
            chains.RequireNotNull("chains");
            return CreateCommand(Resources.CzgChainsCommands2_ChangeChainNominal_CreateCommand_Изменение_номинала_цепи, () =>
                {
                    // Every group in the sequence gets the same nominal value.
                    chains.Each(chain => chain.Nominal = newValue);
                    // The owner of the first group is asked to recalculate nominals of dependent
                    // chains; with an empty sequence FirstOrDefault yields null and
                    // Maybe/IfNotNull receive null instead of an owner.
                    chains.FirstOrDefault().Maybe(x => x.Owner).IfNotNull(x => x.CorrectNominalsOfToNominalChains());
                });
        }

        /// <summary>
        /// Изменить коэффициент трансформации
        /// </summary>
        public ICzgCommand ChangeChainTransformation_CreateCommand(CzgChainGroup chain, double newValue)
        {
            chain.RequireNotNull("chain");
            return CreateCommand(Resources.CzgChainsCommands2_ChangeChainTransformation_CreateCommand_Изменение_коэфф__трансформации_цепи, () =>
                {
                    chain.Transformation = newValue;
                });
        }

        /// <summary>
        /// Удаляет группы, которые содержат указанные цепи
        /// </summary>
        public ICzgCommand RemoveChainPhases_CreateCommand(IEnumerable<CzgChain2> chainPhases)
        {
            // The phases are copied into an array when the command is created, so later changes to
            // the caller's sequence do not affect which groups the body removes.
            var removingChainPhases = chainPhases.ToArray();
            return CreateCommand(Resources.CzgChainsCommands2_RemoveChainPhases_CreateCommand_Удаление_цепей, () =>
            {
                // CzgConfig is read inside the body, so the chain list, vector group correctors
                // and SV blocks are those of the configuration current when the body runs.
                var chainList = CzgConfig.ChainList;
                // All phases of the groups being removed are collected before any groups are
                // removed, together with the SV blocks they are bound to.
                var removingChains = removingChainPhases.SelectMany(x => x.ChainGroup.Chains.Cast<CzgChain2>()).Distinct().ToArray();
                // Only phases whose sensor output is a CzgSvSensorOutput contribute a block (the
                // ASDU's OwnerBlock); other phases map to null and are filtered out, and Distinct
                // keeps one entry per block even when several removed phases share it.
                var svBlocks = removingChains.Select(x => x.SensorOutput is CzgSvSensorOutput ? (x.SensorOutput as CzgSvSensorOutput).ASDU.OwnerBlock : null).Where(x => x != null).Distinct().ToArray();
                // Удаляем группы
                foreach (var chain in removingChainPhases)
                {
                    // RemoveChainGroup is called once per given phase through that phase's
                    // ChainGroup.
                    chainList.RemoveChainGroup(chain.ChainGroup);
                }

                // Нормализуем ссылки на цепи
                foreach (var vgCorrector in CzgConfig.VectorGroupCorrectorList)
                {
                    // Each side corrector may reference removed chains in three slots, output,
                    // input and zero-sequence current, and each slot is cleared independently, so
                    // a corrector can lose one reference and keep the others.
                    foreach (var sideCorrector in vgCorrector.SidesCorrectors)
                    {
                        if (removingChains.Contains(sideCorrector.OutputChain)) sideCorrector.OutputChain = null;
                        if (removingChains.Contains(sideCorrector.InputChain)) sideCorrector.InputChain = null;
                        if (removingChains.Contains(sideCorrector.ZeroSequenceCurrent)) sideCorrector.ZeroSequenceCurrent = null;
                    }
                }

                // The SV blocks collected earlier are told to delete their ASDUs through an
                // event-handler style call with a null sender, after the groups and corrector
                // references are gone.
                foreach (var svBlock in svBlocks) svBlock.AsduDelete(null, EventArgs.Empty);
            });
        }

        /// <summary>
        /// Перемещение указанных цепей вверх
        /// </summary>
        public ICzgCommand MoveUpChains_CreateCommand(IEnumerable<CzgChainGroup> chains)
        {
            chains.RequireNotNull("chains");

            // Ascending order moves the topmost selected group first. Example: groups at 2 and 3
            // go to 1 and then 2, staying adjacent. In descending order, moving 3 to 2 would push
            // the group from 2 down to 3, and its own move would then put it back.
            var movingChains = chains
                .Distinct()
                .OrderBy(item => item.Index)
                .ToArray();
            // The chain list is taken from CzgConfig at creation time, so the body works on that
            // list even if the configuration is replaced later.
            var chainsList = CzgConfig.ChainList;

            return CreateCommand(Resources.CzgChainsCommands2_MoveUpChains_CreateCommand_Перемещение_цепей_вверх_, () =>
                {
                    // The target is computed from c.Index at the moment of each move, so earlier
                    // moves in the loop are already reflected; a group already at index 0 is
                    // passed -1, and that case is left to MoveChainGroup.
                    foreach (CzgChainGroup c in movingChains)
                    {
                        chainsList.MoveChainGroup(c, c.Index - 1);
                    }
                });
		}
        /// <summary>
        /// Перемещение указанных цепей вниз
        /// </summary>
        public ICzgCommand MoveDownChains_CreateCommand( IEnumerable<CzgChainGroup> chains)
        {
            chains.RequireNotNull("chains");

            // Mirror of moving up: the bottommost group moves first. Example: groups at 4 and 5 go
            // to 6 and then 5, so neither move undoes the other.
            var movingChains = chains
                .Distinct()
                .OrderByDescending(item => item.Index)
                .ToArray();
            var chainsList = CzgConfig.ChainList;

            return CreateCommand(Resources.CzgChainsCommands2_MoveDownChains_CreateCommand_Перемещение_цепей_вниз_, () =>
            {
                foreach (var c in movingChains)
                {
                    // The target is c.Index + 1, read at the moment of each move; a group already
                    // last is passed an index past the end, and that case is left to
                    // MoveChainGroup.
                    chainsList.MoveChainGroup(c, c.Index + 1);
                }
            });
		}
        #endregion Группы цепей

        #region Операции с цепями

        /// <summary>
        /// Создание линейной цепи
        /// AB = Ia - Ib
        /// BC = Ib - Ic
        /// CA = Ic - Ia,
        /// </summary>
        public ICzgCommand CreateLinearChainGroup11_CreateCommand(CzgChainGroup sourceChain)
        {
            // Unlike the Sum/Sub factories, sourceChain is not null-checked here; it is first used
            // inside the body.
            var chainsList = CzgConfig.ChainList;
            var resourceManager = new CzgFormsResourceManager();
            return CreateCommand(Resources.CzgChainsCommands2_CreateLinearChain_Group11_CreateCommand, () =>
            {
                // The new group is calculated with mode Both regardless of the source group's
                // mode.
                var chainGroup = (CzgCalculatedChainGroup)chainsList.AddChainGroup(CzgChainType2.Calculated, CzgChainMode.Both);
                var nameKey = "CzgChainsCommands2_CreateLinearChain_CreateCommand__лин";
                // The base name comes from the forms resource manager under a fixed key instead of
                // from the source group's own names.
                sourceChain.GetFreeChainNameParam(resourceManager.GetName(ref nameKey), chainGroup.Name_Param, null);

                var names = new[] { "AB", "BC", "CA" };
                // Both linear-chain factories use entry 0 of ChainFunctionList, the same entry as
                // the subtraction factories.
                var operation = CzgConfig.LZGConfig.ChainFunctionList[0];

                for (int i = 0; i < 3; i++)
                {
                    var chain = chainGroup.AddChain();
                    chain.Name = names[i];
                    // Range(i, 2) gives source indexes i and i+1, wrapped with % 3: i=0 gives 0,1
                    // (AB), i=1 gives 1,2 (BC), i=2 gives 2,0 (CA). The source group needs at
                    // least three chains.
                    var operands = Enumerable.Range(i, 2)
                                       .Select(j => new CzgChainFunctionOperand2(ChainFunctionOperandType.Sample,
                                                                                sourceChain.Chains[j % 3]));

                    chain.Function = new CzgChainFunction2(operation, operands);
                }
            });
        }

        /// <summary>
        /// Создание линейной цепи
        /// AC = Ia - Ic,
        /// BA = Ib - Ia,
        /// CB = Ic - Ib
        /// </summary>
        public ICzgCommand CreateLinearChainGroup1_CreateCommand(CzgChainGroup sourceChain)
        {
            var chainsList = CzgConfig.ChainList;
            var resourceManager = new CzgFormsResourceManager();
            return CreateCommand(Resources.CzgChainsCommands2_CreateLinearChain_Group1_CreateCommand, () =>
            {
                var chainGroup = (CzgCalculatedChainGroup)chainsList.AddChainGroup(CzgChainType2.Calculated, CzgChainMode.Both);
                var nameKey = "CzgChainsCommands2_CreateLinearChain_CreateCommand__лин";
                sourceChain.GetFreeChainNameParam(resourceManager.GetName(ref nameKey), chainGroup.Name_Param, null);

                var names = new[]{ "AC", "BA", "CB" };
                // Same function entry as the other linear group; only the operand order differs.
                var operation = CzgConfig.LZGConfig.ChainFunctionList[0];

                for (int i = 0; i < 3; i++)
                {
                    var chain = chainGroup.AddChain();
                    chain.Name = names[i];
                    // Range(i+2, 2) reversed gives i+3 and i+2, which wrap with % 3 to i and i+2:
                    // i=0 gives 0,2 (AC), i=1 gives 1,0 (BA), i=2 gives 2,1 (CB). The first
                    // operand is always the phase named first.
                    var operands = Enumerable.Range(i + 2, 2).Reverse()
                                       .Select(j => new CzgChainFunctionOperand2(ChainFunctionOperandType.Sample,
                                                                                sourceChain.Chains[j % 3]));

                    chain.Function = new CzgChainFunction2(operation, operands);
                }
            });
        }
        
        /// <summary>
        /// Сложение 2-х цепей
        /// </summary>
        public ICzgCommand SumTwoChainGroups_CreateCommand(CzgChainGroup chainGroup1, CzgChainGroup chainGroup2)
        {
            chainGroup1.RequireNotNull("chainGroup1");
            chainGroup2.RequireNotNull("chainGroup2");

            var chainsList = CzgConfig.ChainList;
            // The group indexes are captured when the command is created, and the body looks the
            // operands up through ChainGroups at these indexes instead of through chainGroup1 and
            // chainGroup2.
            var chain1Index = chainGroup1.Index;
            var chain2Index = chainGroup2.Index;
            // The new group inherits the first group's mode; the second group's mode is not
            // consulted.
            var chainMode = chainGroup1.ChainMode;

            return CreateCommand(Resources.CzgChainsCommands2_SumTwoChainGroups_CreateCommand_Сложение_двух_цепей_, () =>
                {
                    var chainGroup = (CzgCalculatedChainGroup)chainsList.AddChainGroup(CzgChainType2.Calculated, chainMode);
                    // The vector harmonic is set to its default only when both source groups are
                    // Signal chains; every other type combination leaves it as AddChainGroup
                    // created it.
                    if (chainGroup1.ChainType == chainGroup2.ChainType && chainGroup2.ChainType == CzgChainType2.Signal)
                        chainGroup.HarmonicForCreatingVector = chainGroup.DefaultHarmonicForCreatingVector;
                    // The first group's Ru, En and Es names are passed together with the new
                    // group's Name_Param to derive its name.
                    chainGroup1.GetFreeChainNameParam(new[] { chainGroup1.Name_Param.Ru, chainGroup1.Name_Param.En, chainGroup1.Name_Param.Es }, chainGroup.Name_Param, null);
                    // Entry 1 of ChainFunctionList is shared by both Sum factories.
                    var operation = CzgConfig.LZGConfig.ChainFunctionList[1];
                    // The loop length comes from the first group alone. Example: with 3 chains in
                    // the first group and 2 in the second, iteration i=2 indexes past the end of
                    // the second group. The second group therefore needs at least as many chains.
                    for (int i = 0; i < chainGroup1.Chains.Count; i++)
                    {
                        var chain = chainGroup.AddChain();
                        // Each result chain takes the name of the chain at the same position in
                        // the first group, for example A, B, C.
                        chain.Name = chainsList.ChainGroups[chain1Index].Chains[i].Name;
                        var operands =
                            new[] { chainsList.ChainGroups[chain1Index].Chains[i], chainsList.ChainGroups[chain2Index].Chains[i] }
                            .Select(item => new CzgChainFunctionOperand2(ChainFunctionOperandType.Sample, item));

                        chain.Function = new CzgChainFunction2(operation, operands);
                    }
                });
        }

        /// <summary>
        /// Сложение 2-х цепей
        /// </summary>
        public ICzgCommand SumTwoChains_CreateCommand(CzgChain2 chain1, CzgChain2 chain2)
        {
            chain1.RequireNotNull("chain1");
            chain2.RequireNotNull("chain2");

            var chainsList = CzgConfig.ChainList;
            // Only chain1's group decides the new group's mode and base name.
            var chainMode = chain1.ChainGroup.ChainMode;

            return CreateCommand(Resources.CzgChainsCommands2_SumTwoChains_CreateCommand_Сложение_фаз_двух_цепей_, () =>
                {
                    var chainGroup = (CzgCalculatedChainGroup)chainsList.AddChainGroup(CzgChainType2.Calculated, chainMode);
                    chain1.ChainGroup.GetFreeChainNameParam(new[] { chain1.ChainGroup.Name_Param.Ru, chain1.ChainGroup.Name_Param.En, chain1.ChainGroup.Name_Param.Es }, chainGroup.Name_Param, null);

                    var operation = CzgConfig.LZGConfig.ChainFunctionList[1];
                    // The result is a group with exactly one chain, named after chain1.
                    var chain = chainGroup.AddChain();
                    chain.Name = chain1.Name;
                    // The operands follow the argument order, chain1 then chain2.
                    var operands =
                        new[] { chain1, chain2 }
                            .Select(item => new CzgChainFunctionOperand2(ChainFunctionOperandType.Sample, item));

                    chain.Function = new CzgChainFunction2(operation, operands);
                });
        }
        
        /// <summary>
        /// Вычитание двух цепей
        /// </summary>
        public ICzgCommand SubTwoChainGroups_CreateCommand(CzgChainGroup chainGroup1, CzgChainGroup chainGroup2)
        {
            chainGroup1.RequireNotNull("chainGroup1");
            chainGroup2.RequireNotNull("chainGroup2");

            var chainsList = CzgConfig.ChainList;
            var chain1Index = chainGroup1.Index;
            var chain2Index = chainGroup2.Index;
            // Same setup as the group sum, except that the harmonic default is not applied here.
            var chainMode = chainGroup1.ChainMode;

            return CreateCommand(Resources.CzgChainsCommands2_SubTwoChainGroups_CreateCommand_Вычитание_двух_цепей_, () =>
                {
                    var chainGroup = (CzgCalculatedChainGroup)chainsList.AddChainGroup(CzgChainType2.Calculated, chainMode);
                    chainGroup1.GetFreeChainNameParam(new[] { chainGroup1.Name_Param.Ru, chainGroup1.Name_Param.En, chainGroup1.Name_Param.Es }, chainGroup.Name_Param, null);

                    // Entry 0 is used here, as in the linear-chain factories; the operand order
                    // chain1 then chain2 decides which chain is taken from which.
                    var operation = CzgConfig.LZGConfig.ChainFunctionList[0];
                    for (int i = 0; i < chainGroup1.Chains.Count; i++)
                    {

                        var chain = chainGroup.AddChain();
                        // As in the group sum, the second group must have at least as many chains
                        // as the first.
                        chain.Name = chainsList.ChainGroups[chain1Index].Chains[i].Name;
                        var operands =
                            new[] { chainsList.ChainGroups[chain1Index].Chains[i], chainsList.ChainGroups[chain2Index].Chains[i] }
                                .Select(item => new CzgChainFunctionOperand2(ChainFunctionOperandType.Sample, item));
                        chain.Function = new CzgChainFunction2(operation, operands);
                    }
                });
        }

        /// <summary>
        /// Вычитание двух цепей
        /// </summary>
        public ICzgCommand SubTwoChains_CreateCommand(CzgChain2 chain1, CzgChain2 chain2)
        {
            chain1.RequireNotNull("chain1");
            chain2.RequireNotNull("chain2");

            var chainsList = CzgConfig.ChainList;
            var chainMode = chain1.ChainGroup.ChainMode;

            return CreateCommand(Resources.CzgChainsCommands2_SubTwoChains_CreateCommand_Вычитание_фаз_двух_цепей_, () =>
                {
                    var chainGroup = (CzgCalculatedChainGroup)chainsList.AddChainGroup(CzgChainType2.Calculated, chainMode);
                    chain1.ChainGroup.GetFreeChainNameParam(new[] { chain1.ChainGroup.Name_Param.Ru, chain1.ChainGroup.Name_Param.En, chain1.ChainGroup.Name_Param.Es }, chainGroup.Name_Param, null);

                    // Single-chain counterpart of the group subtraction: one result chain named
                    // after chain1, with chain1 as the first operand.
                    var operation = CzgConfig.LZGConfig.ChainFunctionList[0];
                    var chain = chainGroup.AddChain();
                    chain.Name = chain1.Name;
                    var operands =
                        new[] { chain1, chain2 }
                                .Select(item => new CzgChainFunctionOperand2(ChainFunctionOperandType.Sample, item));
                    chain.Function = new CzgChainFunction2(operation, operands);
                });
        }
        
        /// <summary> Изменить выход датчика цепи </summary>
        public ICzgCommand ChangeRealChainPhaseSensorOutput_CreateCommand(CzgRealChain2 chainPhase,
            ICzgSensorOutput2 newSensorOutput)
        {
            chainPhase.RequireNotNull("chainPhase");
            return CreateCommand(Resources.CzgChainsCommands2_ChangeRealChainPhaseSensorOutput_CreateCommand_Изменение_выхода_датчика,
                () =>
                {
                    // The new output is assigned before the search, so the comparison below uses
                    // it.
                    chainPhase.SensorOutput = newSensorOutput;

                    // Looks for another real chain in the same owner already wired to this output
                    // with a known range. Its range index is copied, so two chains on one output
                    // use the same range. The first match found is used.
                    var realChainWithSameSensorOut =
                        chainPhase.Owner
                            .Where(chain => chain.ChainGroup.ChainType == CzgChainType2.Real)
                            .Cast<CzgRealChain2>()
                            .Where(
                                realChain =>
                                realChain != chainPhase && realChain.SensorOutput == chainPhase.SensorOutput &&
                                realChain.SensorOutputDiapason != null)
                            .FirstOrDefault();

                    if (realChainWithSameSensorOut != null) chainPhase.SensorOutputDiapasonIndex = realChainWithSameSensorOut.SensorOutputDiapasonIndex;

                    // When the output belongs to an SV ASDU, the block owning that ASDU is
                    // notified through an event-handler style call with a null sender.
                    var asdu = chainPhase.SensorOutput as CzgSvSensorOutput;
                    if (asdu != null)
                        asdu.ASDU.OwnerBlock.AsduUpdate(null, EventArgs.Empty);
                });
        }

        /// <summary>
        /// Binds a real chain, or its whole group, to the outputs of one SV ASDU and keeps range
        /// indexes consistent with other chains on the same outputs.
        /// </summary>
        public ICzgCommand ChangeRealChainsOfGroupPhaseSensorOutputs_CreateCommand(CzgRealChain2 chainPhase,
               CzgSvBlockASDU SVBlockASDU)
        {
            chainPhase.RequireNotNull("chainPhase");
            return CreateCommand(Resources.CzgChainsCommands2_ChangeRealChainPhaseSensorOutput_CreateCommand_Изменение_ASDU_датчика,
                () =>
                {
                    // Only groups in Both or GroupWith1Transformer mode are rebound as a whole;
                    // any other mode rebinds just chainPhase in the else branch.
                    if (chainPhase.ChainGroup.ChainMode == CzgChainMode.Both ||
                        chainPhase.ChainGroup.ChainMode == CzgChainMode.GroupWith1Transformer)
                    {
                        // Keeps only the ASDU outputs whose input type matches the chain's sensor
                        // input type, so chains take outputs of the matching kind when there are
                        // enough of them.
                        var sensorOutputsTokentyp = SVBlockASDU.SensorOutputs.Where(x => x.LzgSensorOutput.Parameters.InputType == chainPhase.SensorInputType).ToArray();

                        for (int index = 0; index < chainPhase.ChainGroup.Chains.Count; index++)
                        {
                            // Choice per chain position. With at least as many matching outputs as
                            // chains, position i takes matching output i. Otherwise it takes ASDU
                            // output i if that exists, else the first output, or null for an ASDU
                            // with no outputs. Example: 3 chains and an ASDU with 2 outputs give
                            // outputs 0, 1, 0.
                            chainPhase.ChainGroup.Chains[index].SensorOutput =
                            sensorOutputsTokentyp.Length >= chainPhase.ChainGroup.Chains.Count ? sensorOutputsTokentyp[index] :
                            SVBlockASDU.SensorOutputs.Count > index ? SVBlockASDU.SensorOutputs[index] : SVBlockASDU.SensorOutputs.FirstOrDefault();

                            // The same range lookup as in the single-output command, done
                            // separately for each chain's new output; the search excludes only
                            // chainPhase.
                            var realChainWithSameSensorOut =
                       chainPhase.Owner
                           .Where(chain => chain.ChainGroup.ChainType == CzgChainType2.Real)
                           .Cast<CzgRealChain2>()
                           .Where(
                               realChain =>
                               realChain != chainPhase && realChain.SensorOutput == chainPhase.ChainGroup.Chains[index].SensorOutput &&
                               realChain.SensorOutputDiapason != null)
                           .FirstOrDefault();

                            // Only real chains in the group can hold a range index, so other chain
                            // kinds are skipped.
                            if (realChainWithSameSensorOut != null) if (chainPhase.ChainGroup.Chains[index] is CzgRealChain2) (chainPhase.ChainGroup.Chains[index] as CzgRealChain2).SensorOutputDiapasonIndex = realChainWithSameSensorOut.SensorOutputDiapasonIndex;
                        }
                    }
                    else
                    {
                        // Outside the group modes the chain takes the ASDU's first output, or null
                        // when the ASDU has none.
                        chainPhase.SensorOutput = SVBlockASDU.SensorOutputs.FirstOrDefault();

                        var realChainWithSameSensorOut =
                       chainPhase.Owner
                           .Where(chain => chain.ChainGroup.ChainType == CzgChainType2.Real)
                           .Cast<CzgRealChain2>()
                           .Where(
                               realChain =>
                               realChain != chainPhase && realChain.SensorOutput == chainPhase.SensorOutput &&
                               realChain.SensorOutputDiapason != null)
                           .FirstOrDefault();

                        if (realChainWithSameSensorOut != null) chainPhase.SensorOutputDiapasonIndex = realChainWithSameSensorOut.SensorOutputDiapasonIndex;
                    }

                    // Only the block of chainPhase's resulting output is notified; after the group
                    // branch this is the output chosen for chainPhase's own position.
                    var asdu = chainPhase.SensorOutput as CzgSvSensorOutput;
                    if (asdu != null)
                        asdu.ASDU.OwnerBlock.AsduUpdate(null, EventArgs.Empty);
                });
        }

        /// <summary> Изменить датчик цепи </summary>
        public ICzgCommand ChangeRealChainSensor_CreateCommand(CzgRealChain2 chainPhase, CzgSensorBlock2 newSensor)
        {
            chainPhase.RequireNotNull("chainPhase");
            return CreateCommand(Resources.CzgChainsCommands2_ChangeRealChainPhaseSensorOutput_CreateCommand_Изменение_датчика,
                () =>
                {
                    // At most one of these casts succeeds; they decide how the first output is
                    // taken below.
                    var sv = newSensor as CzgSvBlock;
                    var izmer = newSensor as CzgWaveFaultIzmerBlock;

                    // No sensor clears the output. SV and wave-fault measurement blocks take their
                    // first output cast to ICzgSensorOutput2, and any other sensor takes
                    // Outputs.FirstOrDefault() directly. A sensor without outputs leaves the chain
                    // with a null output.
                    chainPhase.SensorOutput = newSensor == null ? null
                                             : sv != null ? sv.Outputs.Cast<ICzgSensorOutput2>().FirstOrDefault()
                                             : izmer != null ? newSensor.Outputs.Cast<ICzgSensorOutput2>().FirstOrDefault()
                                             : newSensor.Outputs.FirstOrDefault();
                    var sensorOutput = chainPhase.SensorOutput as CzgSensorOutput2;
                    // The nominal follows the new output's default range input value when the
                    // output is a CzgSensorOutput2, with -1 given to Maybe as the fallback value;
                    // for other output kinds or a null output the nominal is kept.
                    chainPhase.Nominal = sensorOutput == null
                                             ? chainPhase.Nominal
                                             : sensorOutput.DefaultDiapason.Maybe(x => x.InputValue, -1d);
                    // Only SV sensors are notified after the change; the null-conditional call
                    // skips every other sensor kind and a null sensor.
                    sv?.AsduUpdate(null, EventArgs.Empty);
                });
        }

        /// <summary> Изменить диапазон выхода датчика цепи </summary>
        public ICzgCommand ChangeRealChainSensorDiapasonIndex_CreateCommand(CzgRealChain2 chainPhase, int newSensorDiapasonIndex)
        {
            // The body also dereferences chainPhase.SensorOutput, so the chain must already have a
            // sensor output when the command runs.
            chainPhase.RequireNotNull("chainPhase");
            return CreateCommand(Resources.CzgChainsCommands2_ChangeRealChainSensorDiapasonIndex_CreateCommand_Изменение_диапазона_выхода_датчика_реальной_цепи,
                () =>
                {
                    chainPhase.SensorOutputDiapasonIndex = newSensorDiapasonIndex;

                    // Sibling real chains in the same group take the new index only if their
                    // output comes from the same sensor, has more than newSensorDiapasonIndex
                    // ranges, and its range at that index equals chainPhase's. Example: index 2
                    // needs at least 3 ranges.
                    foreach (CzgRealChain2 chain in chainPhase.ChainGroup.Chains.OfType<CzgRealChain2>())
                    {
                        if (chain.SensorOutput != null && chain.SensorOutput.Sensor == chainPhase.SensorOutput.Sensor &&
                            chain.SensorOutput.Diapasons.Count > newSensorDiapasonIndex &&
                            chain.SensorOutput.Diapasons[newSensorDiapasonIndex] == chainPhase.SensorOutput.Diapasons[newSensorDiapasonIndex])
                            chain.SensorOutputDiapasonIndex = newSensorDiapasonIndex;
                    }
                    
                    // Across the whole owner, every other real chain wired to exactly the same
                    // output with a known range also gets the index. The list is materialized
                    // first so assignments happen after the query finishes.
                    var list = chainPhase.Owner
                                         .OfType<CzgRealChain2>()
                                         .Where(realChain => realChain != chainPhase &&
                                            realChain.SensorOutput == chainPhase.SensorOutput && 
                                            realChain.SensorOutputDiapason != null)
                                         .ToList();
                    
                    foreach (var chain in list)
                    {
                        chain.SensorOutputDiapasonIndex = newSensorDiapasonIndex;
                    }
                });
        }

        /// <summary>
        /// Builds a virtual group that mirrors the source group chain by chain, keeping its mode
        /// and chain names.
        /// </summary>
        public ICzgCommand CreateVirtualChain_CreateCommand(CzgChainGroup srcChain) 
        {
            if (srcChain == null) throw new ArgumentNullException("srcChain");
            return CreateCommand(Resources.CzgChainsCommands2_CreateVirtualChain_CreateCommand_Создание_виртуальной_цепи_, () =>
                {
                    var chainsList = CzgConfig.ChainList;
                    // The chain list is read inside the body here, unlike the move and sum
                    // factories, which capture it at creation.
                    var chainGroup = (CzgVirtualChainGroup)chainsList.AddChainGroup(CzgChainType2.Virtual, srcChain.ChainMode);
                    srcChain.GetFreeChainNameParam(new[] { srcChain.Name_Param.Ru, srcChain.Name_Param.En, srcChain.Name_Param.Es }, chainGroup.Name_Param, null);
                    foreach (var chain in srcChain.Chains)
                    {
                        var vChain = chainGroup.AddChain();
                        // Each virtual chain is bound to the source chain at the same position in
                        // the source group.
                        vChain.SetSourceChainPhase(chain);
                        vChain.Name = chain.Name;
                    }
                });
        }

        /// <summary>
        /// Изменить виртуальный блок телеметрийной цепи
        /// </summary>
        public ICzgCommand ChangeTelemetryChainVAnalogBlock_CreateCommand(CzgTelemetryChain chain,
            CzgVirtualAnalogInputBlock block) =>
            CreateCommand(Resources.CzgChainsCommands2_ChangeTelemetryChainVAnalogBlock_CreateCommand_Изменение_виртуального_блока_цепи_телеметрии, () =>
            {
                // The telemetry chain is bound to the block's first input, or to null if the block
                // has no inputs.
                chain.VAnalogInput = block.Inputs.FirstOrDefault();
            });
        
        /// <summary>
        /// Изменить вход виртуального аналогового блока телеметрийной цепи
        /// </summary>
        public ICzgCommand ChangeTelemetryChainVAnalogInput_CreateCommand(CzgTelemetryChain chain,
    CzgVirtualAnalogInput input) =>
    CreateCommand(Resources.CzgChainsCommands2_ChangeTelemetryChainVAnalogInput_CreateCommand_Изменение_входа_виртуального_аналогового_блока_цепи_телеметрии, () =>
    {
        // Unlike the block variant, a specific input is assigned directly without going through
        // its block.
        chain.VAnalogInput = input;
    });

        /// <summary>
        /// Создает цепь - умножение цепи на число. 
        /// </summary>
        public ICzgCommand MultiplyChainByNumber_CreateCommand(CzgChainGroup srcChain)
        {
            if (srcChain == null) throw new ArgumentNullException("srcChain");
            return CreateCommand(Resources.CzgChainsCommands2_MultiplyChainByNumber_CreateCommand_Умножение_цепи_на_число_, () =>
            {
                var chainsList = CzgConfig.ChainList;
                var chainGroup = (CzgCalculatedChainGroup)chainsList.AddChainGroup(CzgChainType2.Calculated, srcChain.ChainMode);
                srcChain.GetFreeChainNameParam(new[] { srcChain.Name_Param.Ru, srcChain.Name_Param.En, srcChain.Name_Param.Es }, chainGroup.Name_Param, null);

                // Entry 8 of ChainFunctionList; each new chain gets one chain operand and one
                // numeric operand.
                var operation = CzgConfig.LZGConfig.ChainFunctionList[8];
                foreach (CzgChain2 chain in srcChain.Chains)
                {
                    var newChain = chainGroup.AddChain();
                    newChain.Name = chain.Name;
                    newChain.Function = new CzgChainFunction2(operation,
                        new[]
                                {
                                    new CzgChainFunctionOperand2(chain),
                                    new CzgChainFunctionOperand2(1d)
                                });
                }
            });
        }
        /// <summary>
        /// Performs the edit directly instead of wrapping it in a command, and does no null check;
        /// CreateChainEnabledByIMOS checks its argument and then calls this from a command body.
        /// </summary>
        public void ChainEnabledFromImos(CzgChainGroup srcChain)
        {
            var chainsList = CzgConfig.ChainList;
            var chainGroup = (CzgCalculatedChainGroup)chainsList.AddChainGroup(CzgChainType2.Calculated, srcChain.ChainMode);
            srcChain.GetFreeChainNameParam(new[] { srcChain.Name_Param.Ru, srcChain.Name_Param.En, srcChain.Name_Param.Es }, chainGroup.Name_Param, null);

            // Entry 9 of ChainFunctionList, with one operand per source chain plus a flag operand.
            var operation = CzgConfig.LZGConfig.ChainFunctionList[9];
            foreach (CzgChain2 chain in srcChain.Chains)
            {
                var newChain = chainGroup.AddChain();
                newChain.Name = chain.Name;
                newChain.Function = new CzgChainFunction2(operation,
                    new[]
                                {
                                    new CzgChainFunctionOperand2(chain),
                                    new CzgChainFunctionOperand2(ChainFunctionOperandType.Flag, null)
                                });
            }
        }

        /// <summary>
        /// Создает цепь - разрешение цепи от входа матрицы
        /// </summary>
        public ICzgCommand CreateChainEnabledByIMOS_CreateCommand(CzgChainGroup srcChain)
        {
            if (srcChain == null) throw new ArgumentNullException("srcChain");
            return CreateCommand(Resources.CzgChainsCommands2_CreateChainEnabledByIMOS_CreateCommand_Разрешение_цепи_от_входа_матрицы_, () =>
                ChainEnabledFromImos(srcChain));
        }
       
        /// <summary>
        /// Создает цепь - сумма цепей с разрешением суммы цепей от входа матрицы
        /// </summary>
        public ICzgCommand CreateAddChainsEnabledByIMOS_CreateCommand(CzgChainGroup srcChain1, CzgChainGroup srcChain2)
        {
            // A null in either group stops creation before CzgConfig is read.
            if (srcChain1 == null || srcChain2 == null) throw new ArgumentNullException("srcChain1");

            var chainsList = CzgConfig.ChainList;
            // Only the second group's index is captured, and its chains are looked up through
            // ChainGroups at that index; the first group's chains are used directly.
            var chain2Index = srcChain2.Index;

            return CreateCommand(Resources.AddSubChainsForm_ChainFunction_AddEnableMatrixInputs, () =>
            {
                var chainGroup = (CzgCalculatedChainGroup)chainsList.AddChainGroup(CzgChainType2.Calculated, srcChain1.ChainMode);
                // As in the group sum, the vector harmonic default applies only when both groups
                // are Signal chains.
                if (srcChain1.ChainType == srcChain2.ChainType && srcChain2.ChainType == CzgChainType2.Signal) chainGroup.HarmonicForCreatingVector = chainGroup.DefaultHarmonicForCreatingVector;
                srcChain1.GetFreeChainNameParam(new[] { srcChain1.Name_Param.Ru, srcChain1.Name_Param.En, srcChain1.Name_Param.Es }, chainGroup.Name_Param, null);

                // Entry 21 of ChainFunctionList; each chain gets two sample operands followed by
                // two flag operands created with no value.
                var operation = CzgConfig.LZGConfig.ChainFunctionList[21];

                // The counter pairs each chain of the first group with the chain at the same
                // position in the second, for example the first with index 0; the second group
                // needs at least as many chains.
                int i = 0;
                foreach (CzgChain2 chain1 in srcChain1.Chains)
                {
                    var chain = chainGroup.AddChain();
                    chain.Name = chain1.Name;

                    var operands = new[]{
                        new CzgChainFunctionOperand2(ChainFunctionOperandType.Sample, chain1),
                        new CzgChainFunctionOperand2(ChainFunctionOperandType.Sample, chainsList.ChainGroups[chain2Index].Chains[i]),
                        new CzgChainFunctionOperand2(ChainFunctionOperandType.Flag, null),
                        new CzgChainFunctionOperand2(ChainFunctionOperandType.Flag, null)
                    };
                    chain.Function = new CzgChainFunction2(operation, operands);
                    i++;
                }
            });
        }

        /// <summary>
        /// Создает команду - смена режима цепи.
        /// </summary>
        public ICzgCommand ChangeChainMode_CreateCommand(CzgChainGroup chain, CzgChainMode value)
        {
            if (chain == null) throw new ArgumentNullException("chain");
            // The mode is set only on the group object; none of its chains are touched.
            return CreateCommand(Resources.CzgChainsCommands2_ChangeChainMode_CreateCommand_Изменение_режима_цепи_, () => chain.ChainMode = value);
        }

        /// <summary>
        /// Создает команду - смена Deadband цепи.
        /// </summary>
        public ICzgCommand ChangeChainDeadbandCommand(CzgChain2 chain, int value)
        {
            if (chain == null) throw new ArgumentNullException("chain");
            return CreateCommand(Resources.CzgChainsCommands2_ChangeChainDeadbandCommand_Изменение_Deadband_цепи, () => chain.Deadband = value);
        }

        /// <summary>
        /// Создает команду - смена Deadband цепей.
        /// </summary>
        public ICzgCommand ChangeChainDeadbandCommand(IEnumerable<CzgChain2> chains, int value)
        {
            if (chains == null) throw new ArgumentNullException("chains");
            // Every chain in the sequence gets the same deadband, and the sequence is enumerated
            // when the body runs.
            return CreateCommand(Resources.CzgChainsCommands2_ChangeChainDeadbandCommand_Изменение_Deadband_цепи, () => chains.Each(x => x.Deadband = value));
        }

        /// <summary>
        /// Создает команду - смена Deadband цепей.
        /// </summary>
        public ICzgCommand ChangeChainDeadbandCommand(Dictionary<CzgChain2, int> chains)
        {
            if (chains == null) throw new ArgumentNullException("chains");
            // Each chain gets its own value from the dictionary, so different chains can get
            // different deadbands in one command.
            return CreateCommand(Resources.CzgChainsCommands2_ChangeChainDeadbandCommand_Изменение_Deadband_цепи, () => chains.Each(x => x.Key.Deadband = x.Value));
        }
        
        /// <summary>
        /// Создание универсального цифрового фильтра для указанной цепи
        /// </summary>
        public ICzgCommand CreateUCF_CreateCommand(CzgChain2 srcChain)
        {
            if (srcChain == null) throw new ArgumentNullException("srcChain");
            return CreateCommand(Resources.CzgChainsCommands2_CreateUCF_CreateCommand_Создание_универсального_цифрового_фильтра, () =>
                {
                    var chainsList = CzgConfig.ChainList;
                    // The filter group takes the mode of the source chain's group, though it
                    // contains only the single filtered chain.
                    var chainGroup = (CzgCalculatedChainGroup)chainsList.AddChainGroup(CzgChainType2.Calculated, srcChain.ChainGroup.ChainMode);
                    // The name is set directly as the source chain's name plus a suffix instead of
                    // through GetFreeChainNameParam.
                    chainGroup.Name = srcChain.Name + "_UDF_";

                    // Entry 14 of ChainFunctionList, with the source chain followed by a Constant
                    // operand.
                    var operation = CzgConfig.LZGConfig.ChainFunctionList[14];
                    
                    var chain = chainGroup.AddChain();
                    chain.Name = srcChain.Name;
                    chain.Function = new CzgChainFunction2(operation,
                         new[]
                                {
                                    new CzgChainFunctionOperand2(srcChain),
                                    new CzgChainFunctionOperand2(ChainFunctionOperandType.Constant, new UCFData())
                                });
                });
        }

        public ICzgCommand CreateVirtualCalc_CreateCommand(CzgChainGroup srcChain)
        {
            if (srcChain == null) throw new ArgumentNullException("srcChain");
            return CreateCommand(Resources.CzgChainsCommands2_VirtualCalc, () =>
            {
                var chainsList = CzgConfig.ChainList;
                var chainGroup = (CzgCalculatedChainGroup)chainsList.AddChainGroup(CzgChainType2.Calculated, srcChain.ChainMode);
                // Each language name is the source group's name plus an underscore, set directly
                // instead of through GetFreeChainNameParam.
                chainGroup.Name_Param.Ru = srcChain.Name_Param.Ru + "_";
                chainGroup.Name_Param.En = srcChain.Name_Param.En + "_";
                chainGroup.Name_Param.Es = srcChain.Name_Param.Es + "_";

                // Entry 17 of ChainFunctionList, with the source chain as its only operand.
                var operation = CzgConfig.LZGConfig.ChainFunctionList[17];
                foreach (CzgChain2 chain in srcChain.Chains)
                {
                    var newChain = chainGroup.AddChain();
                    newChain.Name = chain.Name;
                    newChain.Function = new CzgChainFunction2(operation,
                        new[]
                                {
                                    new CzgChainFunctionOperand2(chain)                                    
                                });
                }
            });
        }

        #region Chain Visible
        public ICzgCommand ChangeChainVisible_CreateCommand(CzgChain2 chain, bool value)
        {
            chain.RequireNotNull("chain");
            // The visibility flag is set on this one chain only.
            return CreateCommand(Resources.CzgChainsCommands2_ChangeChainVisible,
                                 () => chain.Visible = value);
        }

        /// <summary>
        /// Создает команду - смена Reverse current.
        /// </summary>
        public ICzgCommand ChangeReverseCurrentOutput_CreateCommand(CzgSensorOutput2 sensorOutput, bool value)
        {
            // The description is the generic parameter-change text filled with the
            // ReverseCurrent180 label; the flag is set on the sensor output itself, not on a
            // chain.
            return CreateCommand(
                string.Format(
                Resources.TerminalSettingsView2_ChangeParameter, Resources.ReverseCurrent180),
                    () =>
                    {
                        sensorOutput.ReverseCurrent = value;
                    }
                );
        }
        #endregion
        #endregion
    }   
}
