/*
 * Checks a configuration's trip matrix and reports three kinds of warning, each with a resolver
 * that can change the configuration later. A matrix row whose IMOS is not used by the trip matrix,
 * but which drives an output circuit the trip matrix uses, gets a warning whose resolver calls
 * ResolveMatrix for that IMOS. The rule then collects trip-matrix outputs that select indication
 * circuits with setting change disabled, and outputs with no circuits at all. These lists are kept
 * in fields that the resolvers read when they run.
 */
namespace Melrevio.CZGLib.CZG2.VerificationRules {
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.CZG2.Matrix;
    using Melrevio.CZGLib.CZG.Matrix;
    using Melrevio.CZGLib.CzgVerification;
    using Melrevio.CZGLib.CZG2.Blocks;
    using Melrevio.CZGLib.CZGConceptModel.Blocks;
    using Melrevio.CZGLib.Properties;

    /// <summary>
    /// Правило проверки матрицы отключений
    /// </summary>
    /// Дата создания: 09.10.2014<br/>
    /// Описание:
    /// Ошибка 1: строка матрицы, выходные цепи которой используются в матрице отключений, не включена в матрицу отключений
    /// Ошибка 2: светодиоды с запретом изменения уставки выбирают цепи отключения
    /// Ошибка 3: есть выходы матрицы отключений без выходных цепей
    internal class CzgConfigMatrixOffVerificationRule : CzgConfigVerificationRule {
        #region Fields
        private List<string> ledNameList;
        /// <summary>
        /// These fields are filled by Verify and read by the resolvers when they are invoked, so a
        /// later Verify call replaces the lists that earlier resolvers act on.
        /// </summary>
        private List<CZGOffMatrixOutput> indicationSettingDisableCircuits;
        private List<CZGOffMatrixOutput> nullCircuitOff;
        #endregion

        #region Public Methods
        public override void Verify(ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult) {
            CzgConfig2 czgCfg = (CzgConfig2)czgConfig;
            var disableCircuitsList = new List<ICzgOutputBlockCircuit>();
            foreach (var off in czgCfg.OffMatrix) {
                // Except leaves out circuits that are already collected as well as duplicates
                // within one output, so the list holds each trip circuit once.
                disableCircuitsList.AddRange(off.BlockCircuits.ToList().Except(disableCircuitsList));
            }
            foreach (var row in czgCfg.Matrix) {
                // Rows whose IMOS is already used by the trip matrix, or whose IMOS index is 15,
                // are not checked.
                if (row.Imos.UsedByOffMatrix || row.Imos.Index == 15) {
                    continue; // это нормальная ситуация это и задумано что такие строки матрицы не попадают в матрицу отключений
                }
                // Cast requires every ICzgDigitalBlock in the block list to be a CzgDigitalBlock.
                // Any other implementation makes the enumeration throw.
                var digitalBlocks = czgCfg.BlockList.Where(b => b is ICzgDigitalBlock).Cast<CzgDigitalBlock>();
                var needWarning = false;
                foreach (var digitalBlock in digitalBlocks) {
                    var rowInfo = row.GetBlockMatrixValues(digitalBlock);
                    if (rowInfo == null) {
                        continue;
                    }
                    for (var i = 0; i < rowInfo.BitsCount; i++) {
                        // Only set bits whose buffer circuit is an output block circuit are
                        // counted. One match in any digital block is enough to warn for the row.
                        if (!rowInfo[i] ||
                           !(rowInfo.Block.OutputBufferCircuits[i] is ICzgOutputBlockCircuit)) {
                            continue;
                        }
                        var rowCircuit = (ICzgOutputBlockCircuit)rowInfo.Block.OutputBufferCircuits[i];
                        if (disableCircuitsList.Contains(rowCircuit)) {
                            needWarning = true;
                        }
                    }
                }
                if (needWarning) { //отстутствует в матрице запрещения
                    var row1 = row;
                    // The resolver captures this row, so it acts on that row's IMOS whenever it is
                    // invoked.
                    Action<CzgConfig2> resolveAction = czg => czg.OffMatrix.ResolveMatrix(row1.Imos);
                    // The index is shown one-based, so an IMOS at index 0 appears as 1.
                    verificationResult.AddWarningMessage(string.Format(Resources.CzgConfigMatrixOffVerificationRule_Verify_Отсутствует_в_матрице_отключений__Imos, row.Imos.Name, row.Imos.Index + 1),
                                                         new DelegateCzgConfigVerificationErrorResolver(resolveAction, Resources.CzgConfigMatrixOffCorretion),
                                                         false,
                                                         false);
                }
            }

            // Without a trip-matrix component, the two remaining checks are skipped.
            var czgOff = czgCfg.GetComponent<CZGOffMatrix>();
            if (czgOff == null) {
                return;
            }
            // An output is flagged when any of its digital circuits is an indication circuit whose
            // setting change is disabled.
            indicationSettingDisableCircuits =
                czgOff.Where(
                    circuit =>
                    circuit.BlockCircuits.OfType<CzgDigitalOutputBlockCircuit>().Any(block => !block.SignalSettingChangeEnabled && block is CzgIndicationBlockCircuit))
                      .ToList();
            ledNameList = new List<string>();
            // The names of every circuit of a flagged output are collected, not only those of the
            // indication circuits, and a circuit shared by two outputs appears twice.
            foreach (var @off in indicationSettingDisableCircuits) {
                ledNameList.AddRange(off.BlockCircuits.Select(blockCircuit => blockCircuit.Name));
            }


            if (indicationSettingDisableCircuits.Any()) {
                verificationResult.AddWarningMessage(string.Format(Resources.CzgConfigMatrixOffVerificationRule_ledsSelectCircuitOff, GetJoinString(ledNameList)),
                                                   GetLEDSelectCircuitOffProblemResolver(),
                                                   false,
                                                   true); // возможно его цепи понадобятся пользователю
            }

            // Outputs with no circuits at all are collected here. The LED resolver also produces
            // such outputs, because it clears every circuit of the outputs it handles.
            nullCircuitOff = czgOff.Where(circuit => !circuit.BlockCircuits.Any())
                                   .ToList();
            if (nullCircuitOff.Any()) {
                verificationResult.AddWarningMessage(string.Format(Resources.CzgConfigMatrixOffVerificationRule_nullCircuitOff, GetJoinString(nullCircuitOff.Select(circuit => circuit.Name).ToList())),
                     GetNullCircuitOffProblemResolver(),
                     true, //неправильный конфиг
                     true); // возможно его цепи понадобятся пользователю
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// удаляет связи светодиодов с цепями отключения
        /// </summary>
        private CzgConfigVerificationErrorResolver GetLEDSelectCircuitOffProblemResolver() {
            // Clears all circuits of each flagged output, not just the indication ones. It ignores
            // the configuration it is given and acts on the outputs collected during Verify.
            Action<CzgConfig2> resolveAction = conf => {
                foreach (var off in indicationSettingDisableCircuits) {
                    off.BlockCircuits.Clear();
                }
            };
            return new DelegateCzgConfigVerificationErrorResolver(resolveAction,
                                                                  string.Format(Resources.CzgConfigMatrixOffVerificationRule_DeletingConnectionLEDsWithTripChains, GetJoinString(ledNameList)));
        }

        /// <summary>
        /// обрабатывает ситуацию с безцелевой матрицей отключений, такие цепи могли достаться из других типовых проектов
        /// просто удаляет их из конфигурации
        /// </summary>
        private CzgConfigVerificationErrorResolver GetNullCircuitOffProblemResolver() {
            Action<CzgConfig2> resolveAction = conf => {
                var czgCfg = conf;
                // Removes each collected empty output from the trip-matrix component of the
                // configuration passed to the resolver.
                nullCircuitOff.ForEach(circuit => czgCfg.GetComponent<CZGOffMatrix>().Remove(circuit));
            };
            return new DelegateCzgConfigVerificationErrorResolver(resolveAction, Resources.CzgConfigMatrixOffVerificationRule_RemovalTripCircuit);
        }
        #endregion
    }
}
