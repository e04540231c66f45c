/*
 * Verification rules that each cast the configuration to CzgConfig2, inspect it, and add warnings
 * or errors to the verification result. Some errors carry a resolver that changes the
 * configuration later, when its Resolve is called. Several Verify methods also change the
 * configuration directly: they truncate control signal names, clear the image error flag and clear
 * the link page error flags. The signal rule checks name lengths, which diagnostic LED outputs are
 * assigned, registration state against defaults, and the order of CP signals. The mnemo rules
 * check image errors and whether pages are reachable by following links from page 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    /// <summary>
    /// Description and Resolve both call GetValue, so the shown text and the applied gateway match.
    /// The value is recomputed on each call from the port's current Address and NetworkMask.
    /// </summary>
    internal class GatewayResolver : CzgConfigVerificationErrorResolver
    {
        private readonly CzgTerminalTcpIpSettings _port;
        private readonly string _portName;
        public override string Description
        {
            get
            {
                return string.Format(Resources.GatewayResolver_Description, _portName, GetValue());
            }
        }

        public GatewayResolver(CzgTerminalTcpIpSettings port, string portName)
        {
            _port = port;
            _portName = portName;
        }

        public override void Resolve(ICzgConfig czgConfig)
        {
            _port.GatewayAddress = GetValue();
        }

        private IPAddress GetValue() 
        {
            var subnetAddress = CzgConfigEthernetPortsVerificationRule.GetSubnet(_port.Address, _port.NetworkMask);
            var subnetBytes = subnetAddress.GetAddressBytes();
            subnetBytes[3]++;
            var address = new IPAddress(subnetBytes);
            // This compares the port address with the proposed gateway.
            // On a match the next address is used instead, e.g. 192.168.1.2.
            if (_port.Address.Equals(address))
            {
                subnetBytes[3]++;
                address = new IPAddress(subnetBytes);
            }

            return address;
        }
    }
    
    //Проверка конфигурации на длину сигнала
    internal class CzgConfigImosVerificationRule : CzgConfigVerificationRule
    {
        /// <summary>
        /// Name length checks run only when the client supports control signal names. The
        /// diagnostic LED, registration and fast logic checks always run.
        /// </summary>
        public sealed override void Verify(ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            var czg = (CzgConfig2)czgConfig;
            if (czg.Client.IsControlSignalNameSupported)
            {
                // Adds a single error however many rows match. A row counts only if it has a
                // discrete signal that is not LogicalCalcMeasSignal, has a non-blank control
                // signal name, and has a name longer than MaxSignalNameLength.
                if (czg.Matrix.Any(imos =>
                    imos.Imos.DiscreteSignal != null &&
                    imos.Imos.DiscreteSignal.SignalType != CzgDiscreteSignalType.LogicalCalcMeasSignal &&
                    !string.IsNullOrWhiteSpace(imos.Imos.OscillographyControlSignalName) &&
                    imos.Imos.Name.Length > Features.MaxSignalNameLength))
                {
                    verificationResult.AddErrorMessage(string.Format(Resources.CzgImos_lengthNameExceeded,
                        Features.MaxSignalNameLength));
                }

                // Each over-long control signal name gets a warning showing its 1-based index and
                // name, and is then cut in place. With a maximum of 16, a 20-character name keeps
                // its first 16 characters, so a second verification run no longer warns.
                var corControllerMatrixRows = czg.Matrix.Where(imos => imos.Imos.OscillographyControlSignalName.Length > Features.MaxControlSignalNameLength).ToList();
                if (corControllerMatrixRows.Any())
                {
                    foreach (var row in corControllerMatrixRows)
                    {
                        verificationResult.AddWarningMessage(
                            string.Format(Resources.CzgChains_ControlSignalNameExceedsMaxCharacters,
                            row.Imos.Index + 1 + ": " + 
                            row.Imos.Name, Features.MaxControlSignalNameLength));
                        row.Imos.OscillographyControlSignalName = row.Imos.OscillographyControlSignalName.Substring(0, Features.MaxControlSignalNameLength);
                    }
                }
            }

            var matrix = czg.Matrix;
            // A null result means the matrix has no diagnostic LED signal, so the LED check is
            // skipped.
            var MAL = matrix.GetImosDiagnosticLEDs();
            if (MAL != null)
            {
                var czgMatrixDiagnosticLEDsRow = matrix[MAL.Index];
                var outputsBlocks = czg.BlockList.GetDigitalOutputsBlocks;
                // Despite its name, this flag is true when some digital output block has null
                // matrix values for the LED row, or has any output circuit set in that row. A
                // block with no output circuits always passes.
                var emptyMALRows = !outputsBlocks.All(block =>
                {
                    for (int i = 0; i < block.OutputBufferCircuits.Count; i++)
                        if (czgMatrixDiagnosticLEDsRow.GetBlockMatrixValues(block) == null ||
                            czgMatrixDiagnosticLEDsRow.GetBlockMatrixValues(block)[i])
                            return false;
                    return true;
                });
                if (emptyMALRows)
                {
                    verificationResult.AddErrorMessage(

                        Resources.CzgImos_SignalDiagnosticLEDsAssignedOutputRelays,
                        GetDiagnosticLedProblemResolver(czgMatrixDiagnosticLEDsRow), force: true);
                }
            }


            // Only signals whose RegistrationEnabled() is false and whose DefaultRegistration() is
            // non-null are checked. When the journal is enabled, the any-journal value is compared
            // instead of the registration flag. All mismatching names are collected into one
            // forced error.
            var matrixErrorNames = new List<String>();
            foreach (var imos in czg.Matrix.ImosList.Where(i=> i.DiscreteSignal != null))
            {
                if (imos.DiscreteSignal.RegistrationEnabled()) continue;
                bool? defaultValue = imos.DiscreteSignal.DefaultRegistration();
                if (defaultValue == null) continue;
                var state = imos.RegistratorEvent.RegistrationState;
                if ((state.GetRegistrationEnable() != defaultValue.Value) || 
                    (czg.IsRegJournalEnabled() ? state.GetAnyValueTrueJournal() : state.GetRegistration()) != defaultValue.Value)
                {
                    matrixErrorNames.Add(imos.Name);
                }
            }
            if (matrixErrorNames.Any())
            {
                verificationResult.AddErrorMessage(
                    string.Format(Resources.CzgImos_RegistrationStateError,
                        GetJoinString(matrixErrorNames)), RegistrationStateProblemResolver(), true);
            }
            //Проверка на довольно быстрые логические сигналы
            var firstCPSignalIndex = czg.Matrix.ImosList.FirstOrDefault(x => x.IsCPSignal == true)?.Index ?? 0;
            if (firstCPSignalIndex > 0)
            {
                // Lists non-CP, non-Flex signals placed after the first CP signal, using the raw
                // Index. For example, with the first CP signal at 5, a logical signal at 7 appears
                // as "7: name".
                var logicSignalsWithFastTimeRegistration = czg.Matrix.ImosList.Where(x => x.IsCPSignal == false && x.IsFlex==false).Where(i => i.Index > firstCPSignalIndex).Select(imos => $"{imos.Index}: {imos.Name}");
                if (logicSignalsWithFastTimeRegistration.Any())
                    verificationResult.AddWarningMessage(string.Format(Properties.Resources.IncorrectFastLogicSignals, string.Join(", ", logicSignalsWithFastTimeRegistration)));
            }


        }

        /// <summary>
        /// The resolver clears every set flag in the LED row for each digital output block of the
        /// resolved configuration. Blocks whose values are null are left untouched. The row object
        /// is the one captured during verification.
        /// </summary>
        private static CzgConfigVerificationErrorResolver GetDiagnosticLedProblemResolver(CzgMatrixRow2 czgMatrixDiagnosticLeDsRow)
        {
            return new DelegateCzgConfigVerificationErrorResolver(
                conf => {
                    conf.BlockList.GetDigitalOutputsBlocks.ForEach(
                        block => { 
                            for (int i = 0; i < block.OutputBufferCircuits.Count; i++)
                                if (czgMatrixDiagnosticLeDsRow.GetBlockMatrixValues(block) == null)
                                {
                                    
                                }
                                else
                                    if (czgMatrixDiagnosticLeDsRow.GetBlockMatrixValues(block)[i])
                                czgMatrixDiagnosticLeDsRow.GetBlockMatrixValues(block)[i] = false;
                        });
                },
                Resources.CzgImos_BanDestinationSignalDiagnosticLEDsAssignedOutputRelays);                            
        }


        /// <summary>
        /// For the same set of signals that Verify checks, this writes the default into the enable
        /// flag, into the enabled journals (only when the journal is enabled), and into the
        /// registration flag. Each write happens only if the current value differs.
        /// </summary>
        private static CzgConfigVerificationErrorResolver RegistrationStateProblemResolver()
        {
            return new DelegateCzgConfigVerificationErrorResolver(
                conf =>
                {
                    foreach (var imos in conf.Matrix.ImosList.Where(i => i.DiscreteSignal != null))
                    {
                        if (imos.DiscreteSignal.RegistrationEnabled()) continue;
                        bool? resultValue = imos.DiscreteSignal.DefaultRegistration();
                        if (resultValue == null) continue;
                        var state = imos.RegistratorEvent.RegistrationState;
                        if (state.GetRegistrationEnable() != resultValue)
                            state.SetRegistrationEnable(resultValue.Value);
                        if (conf.IsRegJournalEnabled() && state.GetAnyValueTrueJournal() != resultValue)
                            state.SetRegistrationInEnabledJournals(resultValue.Value);
                        if (state.GetRegistration() != resultValue) state.SetRegistration(resultValue.Value);
                    }
                },
                Resources.CzgImos_RemoveRegistrationFlag);
        }
    }

    internal class CzgConfigMnemopictImagesVerificationRule : CzgConfigVerificationRule
    {
        /// <summary>
        /// When false, the image error is reported once and then cleared. When true, the flag stays
        /// set and the warning repeats on every run.
        /// </summary>
        bool IsArm = false;
        public CzgConfigMnemopictImagesVerificationRule(bool isArm)
        {
            IsArm = isArm;
        }
        public override void Verify(ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            var czg = (CzgConfig2)czgConfig;
            if (czg.MnemoSchemeElements.ImageError)
            {
                verificationResult.AddWarningMessage(Resources.CzgConfigMnemopictImagesVerificationRule_Verify_MnemoschemeImagesError);
                if (!IsArm)
                    czg.MnemoSchemeElements.ImageError = false;
            }
        }
    }

    //Проверка конфигурации ЦЗБ на наличие мнемокадров ссылок в которых указываниют
    // номер уже проверенной станицы
    internal class CzgConfigMnemopictVerificationRule : CzgConfigVerificationRule
    {
        /// <summary>
        /// Filled at the start of Verify and read by the traversal helpers, so GetPageLinkedIndex
        /// must not run before it is set.
        /// </summary>
        List<LinkElement> mnemoSchemeLinkElements;

        public sealed override void Verify(ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {

            var czg = (CzgConfig2)czgConfig;
            mnemoSchemeLinkElements = czg.MnemoSchemeElements.OfType<LinkElement>().ToList();
            // Flags are read first and then reset, so a bad destination page is reported only
            // once.
            var badPageIndexError = mnemoSchemeLinkElements.Any(linkElement => linkElement.DestinationPageErrorFlag);
            if (badPageIndexError)
                verificationResult.AddWarningMessage(Resources.MnemopictVerificationRule_InvalidRangeLinkIndexPage);
            mnemoSchemeLinkElements.ForEach(linkElement => linkElement.DestinationPageErrorFlag = false);
            // DestinationPage is 1-based while Page.Index is 0-based. A link on page index 2 with
            // DestinationPage 3 therefore points to its own page.
            var nonLinkedPage = 
                mnemoSchemeLinkElements.Where(link => link.DestinationPage - 1 == link.Page.Index)
                    .Select(link => link.Text).ToList();
            if ((nonLinkedPage.Any()) && (!badPageIndexError) && MultiPageMnemoEnabled(czg))
            {
                verificationResult.AddWarningMessage(
                    string.Format(Resources.MnemopictVerificationRule_LinkRefresh,
                        GetJoinString(nonLinkedPage)));
            }
            var allPageIndex = Enumerable.Range(0, czg.MnemoSchemeElements.Pages.Count);
            var resultList = new List<int>();
            // Forward traversal from page 0 collects every page reachable through links. Pages it
            // misses are reported as 1-based numbers.
            GetPageLinkedIndex(0, ref resultList);
            var unrechableMonitorPageIndex = allPageIndex.Except(resultList).Select(pageIndex => (pageIndex + 1).ToString()).ToList();
            if (unrechableMonitorPageIndex.Any())
            {
                verificationResult.AddWarningMessage(
                    string.Format(Resources.MnemopictVerificationRule_PageUnreachableTheLink,
                        GetJoinString(unrechableMonitorPageIndex)));
            }
            
            var resultListWithBackTrace = new List<int>();
            // The reverse traversal follows links backwards, so pages it misses cannot return to
            // page 0. That warning is suppressed when forward reachability already failed.
            GetPageLinkedIndex(0, ref resultListWithBackTrace, true);
            var unrechableReturnPageIndex = allPageIndex.Except(resultListWithBackTrace).ToList();
            if (unrechableReturnPageIndex.Any() && !unrechableMonitorPageIndex.Any())
                verificationResult.AddWarningMessage(Resources.MnemopictVerificationRule_ImpossibleBackLinkHomePage);
            // Links exist, but the indication block does not enable multi-page mnemo.
            if (!MultiPageMnemoEnabled(czg) && mnemoSchemeLinkElements.Any())
                verificationResult.AddWarningMessage(
                    Resources.MnemopictVerificationRule_VerticalDisplayNotLink);
        }

        /// <summary>
        /// Returns the pages holding links that lead to indexPage, skipping self-links. It serves
        /// as the reverse edge set for returnMode.
        /// </summary>
        private List<int> GetLinkToPageIndexPape(int indexPage)
        {
            return mnemoSchemeLinkElements.Where(
                link => link.DestinationPage - 1 == indexPage && link.DestinationPage - 1 != link.Page.Index)
                .Select(link => link.Page.Index).ToList();
        }

        /// <summary>
        /// Returns the 0-based destinations of links on the page. Self-links are included but are
        /// harmless, because that page is already visited.
        /// </summary>
        private List<int> GetLinkIsPageIndexPage(int indexPage)
        {
            return mnemoSchemeLinkElements.Where(link => link.Page.Index == indexPage)
                .Select(link => link.DestinationPage - 1).ToList();
        }

        /// <summary>
        /// Depth-first traversal over a shared list. A page is added on entry and recursion happens
        /// only for unseen indices, so each page is expanded at most once and recursion depth is
        /// bounded by the number of pages. Out-of-range destinations may be added, but they do not
        /// affect the Except against the page range.
        /// </summary>
        private void GetPageLinkedIndex(int currentIndex, ref List<int> outList, bool returnMode = false)
        {
            if (!outList.Contains(currentIndex))
                outList.Add(currentIndex);
            var linkedIndex = returnMode ? GetLinkToPageIndexPape(currentIndex) : GetLinkIsPageIndexPage(currentIndex);
            foreach (var index in linkedIndex)
                if (!outList.Contains(index))
                    GetPageLinkedIndex(index, ref outList, returnMode);
        }

        /// <summary>
        /// Returns true only when the configuration, block list, indication block and its LzgBlock
        /// are all present and MultiPageMnemo is set.
        /// </summary>
        private static bool MultiPageMnemoEnabled(CzgConfig2 czgConfig)
        {
            if (!(czgConfig != null && czgConfig.BlockList != null && czgConfig.BlockList.IndicationBlock != null &&
                  czgConfig.BlockList.IndicationBlock.LzgBlock != null) ||
                !czgConfig.BlockList.IndicationBlock.LzgBlock.MultiPageMnemo)
                return false;
            return true;
        }

    }
}
